/*
 * Fetches the MuoPassport bound to an application server id; UniqueResult returns null when none
 * exists and throws when several do.
 */
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class MuoPassportDao : BaseDao<MuoPassport>, IMuoPassportDao
    {
        public MuoPassport GetByAppServerId(long appServerId)
        {
            return session.CreateQuery("from MuoPassport m where m.ApplicationServer.Id=:appServerId")
                .SetParameter("appServerId", appServerId)
                .UniqueResult<MuoPassport>();
        }
    }
}
