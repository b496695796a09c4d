using System.Collections.Generic;
using Contracts.DTO;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for УКП records belonging to an organization.
	/// </summary>
	public interface IUkpDao : IBaseDao<Ukp>
	{
		/// <summary>
		/// Returns the УКП list for the organization with the given id.
		/// </summary>
		IList<Ukp> GetUkps(long ouId);

		/// <summary>
		/// Проверяет что не был выбран обособленный класс для УКП-41 и все обособленные классы вне УКП были выбраны для УКП41
		/// </summary>
		/// <param name="classes"> список обособленных классов </param>
		/// <param name="ukpId">id УКП </param>
		/// <returns></returns>
		bool AllClassesUnboundOrFromUkp(IList<DtoSchoolClass> classes, long ukpId);
	}
}
