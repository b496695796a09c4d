using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Школьные автобусы
    /// </summary>
    public interface ISchoolBusDao : IBaseDao<SchoolBus>
    {
    }
}
