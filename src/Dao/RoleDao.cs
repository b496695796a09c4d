/*
 * Looks up roles visible to an application server: those bound to it plus global ones with no
 * server.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class RoleDao : BaseDao<Role>, IRoleDao
    {
        /// <summary>
        /// Получение всех ролей по указанному серверному приложению, 
        /// а также ролей, не привязанных к серверному приложению
        /// </summary>
        public IList<Role> GetAll(ApplicationServer applicationServer)
        {
            return session.CreateQuery("from Role u where u.ApplicationServer = :as or u.ApplicationServer is null")
                .SetParameter("as", applicationServer)
                .List<Role>();
        }

        /// <summary>
        /// UniqueResult throws if a server role and a global role share the name, and returns null
        /// when neither exists.
        /// </summary>
        public Role GetByName(ApplicationServer applicationServer, string roleName)
        {
            return session.CreateQuery("from Role u where (u.ApplicationServer = :as or u.ApplicationServer is null) and u.Name = :roleName")
                .SetParameter("as", applicationServer)
                .SetParameter("roleName", roleName)
                .UniqueResult<Role>();
        }
    }
}
