/*
 * Loads and saves Rik83DataHelper records, either for a list of Ou and a StudyYear, or one at a
 * time by worker id and study year id.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IReportDataHelperDao
    {
        /// <summary>
        /// Получить данные для Рик83
        /// </summary>
        IList<Rik83DataHelper> GetForRik83(IList<Ou> ouList, StudyYear studyYear);

        Rik83DataHelper GetForRik83(long workerId, long studyYearId);

        void Save(IEnumerable<Rik83DataHelper> helpers);
    }
}
