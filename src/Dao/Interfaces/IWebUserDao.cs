using System;
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for web users, looked up by name, by guid or by МУО.
	/// </summary>
	public interface IWebUserDao : IBaseDao<WebUser>
	{
		/// <summary>
		/// Returns the guid for a user name; GetByGuid below takes the guid back as a string.
		/// </summary>
		Guid GetGuid(string username);

		WebUser Get(string username);

		IList<WebUser> GetWebUserList(string username);

		/// <summary>
		/// Lists the web users that belong to the given МУО.
		/// </summary>
		IList<WebUser> GetWebUserList(long muoId);

		WebUser GetByGuid(string guid);

        /// <summary>
        /// Получить id МУО для указанного пользователя
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
		long GetWebUserMuoId(string username);
	}
}
