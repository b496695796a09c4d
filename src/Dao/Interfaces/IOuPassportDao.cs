using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Паспорт ОУ
    /// </summary>
    public interface IOuPassportDao : IBaseDao<OuPassport>
    {
    }
}
