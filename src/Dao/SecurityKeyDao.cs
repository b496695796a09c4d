/*
 * Finds security keys, either the one that holds a private key or the one bound to a given
 * application server.
 */
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class SecurityKeyDao : BaseDao<SecurityKey>, ISecurityKeyDao
    {
        public SecurityKey GetDbOwnerSecurityKey()
        {
            // UniqueResult expects at most one key with a private key: it throws if there are
            // several and returns null if there are none.
            return session.CreateQuery("from SecurityKey sk where sk.PrivateKey is not null")
                .UniqueResult<SecurityKey>();
        }

        public SecurityKey GetForAppServer(long appServerId)
        {
            // Returns null when the server has no key.
            return session.CreateQuery("from SecurityKey sk where sk.AppServer.Id=:appServerId")
                .SetParameter("appServerId", appServerId)
                .UniqueResult<SecurityKey>();
        }
    }
}
