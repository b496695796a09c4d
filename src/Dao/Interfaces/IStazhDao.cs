using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Work service record of staff.
    /// </summary>
    public interface IStazhDao : IBaseDao<Stazh>
    {
        /// <summary>
        /// Выгрузка трудового стажа сотрудника
        /// </summary>
        Stazh GetForWorker(long workerId);
    }
}
