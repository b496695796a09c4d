/*
 * Data access for OuPassport using only the members inherited from BaseDao.
 */
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class OuPassportDao : BaseDao<OuPassport>, IOuPassportDao
    {
    }
}
