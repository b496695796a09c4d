using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// DAO для работы с адресами
    /// </summary>
    public class AddressDao : BaseDao<Address>, IAddressDao
    {
    }

}
