using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Адреса
    /// </summary>
    public interface IAddressDao : IBaseDao<Address>
    {
    }
}
