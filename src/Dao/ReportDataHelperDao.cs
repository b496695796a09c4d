/*
 * Loads and saves Rik83DataHelper records, either for every worker of a set of OUs in a study year
 * or for one worker and year.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class ReportDataHelperDao : BaseDao, IReportDataHelperDao
    {
        public IList<Rik83DataHelper> GetForRik83(IList<Ou> ouList, StudyYear studyYear)
        {
            return session.CreateQuery("from Rik83DataHelper dh where dh.Worker.Ou.Id in (:ouIds) and dh.StudyYear.Id=:studyYearId")
                .SetParameterList("ouIds", ouList.Select(t => t.Id).ToArray())
                .SetParameter("studyYearId", studyYear.Id)
                .List<Rik83DataHelper>();
        }

        /// <summary>
        /// UniqueResult returns null if the worker has no record for that study year.
        /// </summary>
        public Rik83DataHelper GetForRik83(long workerId, long studyYearId)
        {
            return session.CreateQuery("from Rik83DataHelper t where t.Worker.Id = :workerId and t.StudyYear.Id = :studyYearId")
                .SetParameter("workerId", workerId)
                .SetParameter("studyYearId", studyYearId)
                .UniqueResult<Rik83DataHelper>();
        }

        public void Save(IEnumerable<Rik83DataHelper> helpers)
        {
            foreach (var item in helpers)
            {
                session.SaveOrUpdate(item);
            }
            // Every item is queued with SaveOrUpdate first and written by this single Flush at the
            // end.
            Flush();
        }
    }
}
