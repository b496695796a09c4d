using System.Collections.Generic;
using Contracts;
using Contracts.Services;

namespace DB.SeverInfo
{
	/// <summary>
	/// Filters privileges by the type of server.
	/// </summary>
	public interface IServerInfo
	{
		/// <summary>
		/// Returns only the privileges allowed for this server type.
		/// </summary>
		IEnumerable<Privilege> FilterPrivileges(IEnumerable<Privilege> privileges);

		/// <summary>
		/// Действует ли фильтрация привилегий.
		/// </summary>
		bool IsFiltered(IEnumerable<Privilege> privileges);

		/// <summary>
		/// Корректный ли уровень привилегии для данного типа сервера.
		/// </summary>
		bool PrivilegeLevelIsCorrect(Privilege privilege);

		ApplicationServerType ServerType { get; }
	}
}
