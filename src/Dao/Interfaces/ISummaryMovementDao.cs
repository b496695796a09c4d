/*
 * Read access to SummaryMovement records: all of them, or one record by its string id.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface ISummaryMovementDao
    {
        /// <summary>
        /// получить все отчеты
        /// </summary>
        IList<SummaryMovement> GetAll();

        SummaryMovement Get(string id);
    }
}
