using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Military registration records for staff.
    /// </summary>
    public interface IMilitaryRegistrationDao : IBaseDao<MilitaryRegistration>
    {
        /// <summary>
        /// Подучить регистрацию для сотрудника
        /// </summary>
        /// <returns>регистрация</returns>
        MilitaryRegistration GetForWorker(long workerId);
    }
}
