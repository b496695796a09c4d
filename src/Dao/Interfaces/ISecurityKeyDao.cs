/*
 * Base DAO for SecurityKey: the key of one application server, or the key of the database owner.
 */
using DB.Objects;

namespace DB.Dao.Interfaces {
    public interface ISecurityKeyDao : IBaseDao<SecurityKey> {

        SecurityKey GetForAppServer(long appServerId);
        SecurityKey GetDbOwnerSecurityKey();
    }
}
