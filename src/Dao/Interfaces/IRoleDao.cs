/*
 * Base DAO for Role, with lookups scoped to one ApplicationServer: all its roles, or one role by
 * name.
 */
using System.Collections.Generic;

using DB.Objects;

namespace DB.Dao.Interfaces {
    public interface IRoleDao : IBaseDao<Role> {
        IList<Role> GetAll(ApplicationServer applicationServer);
        Role GetByName(ApplicationServer applicationServer, string roleName);
    }
}
