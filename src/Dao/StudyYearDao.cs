using System;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for study years.
    /// </summary>
    public class StudyYearDao : BaseDao<StudyYear>, IStudyYearDao
    {
        /// <summary>
        /// The year whose period contains the date, both ends included; null when none does.
        /// </summary>
        public StudyYear GetByDate(DateTime date)
        {
            return session.CreateQuery("from StudyYear sy where :date between sy.Period.BeginDate and sy.Period.EndDate")
                .SetParameter("date", date)
                .UniqueResult<StudyYear>();
        }

        public StudyYear GetForStudyPlan(long studyPlanId)
        {
            return session.CreateQuery("select sp.StudyYear from StudyPlan sp where sp.Id = :studyPlanId")
                .SetParameter("studyPlanId", studyPlanId)
                .UniqueResult<StudyYear>();
        }

        /// <summary>
        /// 2011 gives the year 2011/2012; null when that year is not stored.
        /// </summary>
        public StudyYear GetYearForNumber(int yearNumber)
        {
            return session.CreateQuery("from StudyYear sy where sy.YearNumber = :yearNumber")
                .SetParameter("yearNumber", yearNumber)
                .UniqueResult<StudyYear>();
        }

        /// <summary>
        /// The stored year with the highest number, or null when there is none.
        /// </summary>
        public StudyYear GetLastExistingYear()
        {
            return session.CreateQuery("from StudyYear sy order by sy.YearNumber desc")
                .SetMaxResults(1)
                .List<StudyYear>()
                .FirstOrDefault();
        }

        /// <summary>
        /// Logs the year for migration as an insert into the STUDY_YEAR table, the same way
        /// EgeSubjectDao logs exam subjects.
        /// </summary>
        public void Migrate(StudyYear studyYear)
        {
            base.Migrate(studyYear, "STUDY_YEAR", "INSERT");
        }
    }
}
