using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Должности
    /// </summary>
    public interface IJobDao : IBaseDao<Job>
    {
    }
}
