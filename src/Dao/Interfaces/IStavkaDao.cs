using System;
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Staff positions with rates; open means in force at the given date.
    /// </summary>
    public interface IStavkaDao : IBaseDao<Stavka>
    {
        /// <summary>
        /// Получить список ставок сотруднику на текущий момент
        /// </summary>
        /// <param name="workerId"> id сотрудника </param>
        /// <param name="now"> дата </param>
        /// <returns> ставки сотрудника </returns>
        IList<Stavka> Get(long workerId, DateTime now);

        /// <summary>
        /// проверяет, имеется ли у сотрудника открытые ставки на данный момент
        /// </summary>
        /// <param name="workerId"> id сотрудника </param>
        /// <param name="now"> дата </param>
        /// <returns> открытые ставки сотрудника </returns>
        bool HasOpenStavka(long workerId, DateTime now);

        /// <summary>
        /// Возвращает ставку сотрудника, в которой он работает на настоящий момент
        /// </summary>
        /// <param name="workerId"> id сотрудника </param>
        /// <param name="now"> дата </param>
        /// <returns> ставка сотрудника </returns>
        Stavka GetAnyOpenStavka(long workerId, DateTime now);

        IList<Stavka> GetAllOpenStavks(long workerId, DateTime now);

        /// <summary>
        /// id plus name identify the job; the date picks the position in force.
        /// </summary>
        Stavka GetStavkaByJob(long id, string name, DateTime date);
    }
}
