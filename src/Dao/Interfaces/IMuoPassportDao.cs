namespace DB.Dao.Interfaces
{
    using DB.Objects;

    /// <summary>
    /// Education office passports.
    /// </summary>
    public interface IMuoPassportDao : IBaseDao<MuoPassport>
    {
        /// <summary>
        /// Получить паспорт МСУО по id серверного приложения
        /// </summary>
        MuoPassport GetByAppServerId(long appServerId);
    }
}
