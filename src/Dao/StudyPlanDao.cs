using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for school study plans, one per school and study year.
    /// </summary>
    public class StudyPlanDao : BaseDao<StudyPlan>, IStudyPlanDao
    {
        /// <summary>
        /// Null when the school has no plan for the year; UniqueResult throws on two plans.
        /// </summary>
        public StudyPlan Get(long ouId, long studyYearId)
        {
            return session.CreateQuery("from StudyPlan sp where sp.Ou.Id = :ouId and sp.StudyYear.Id = :studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId)
                .UniqueResult<StudyPlan>();
        }

        public bool IsStudyPlanExist(long ouId, long studyYearId)
        {
            return session.CreateQuery(@"select count(sp.Id) from StudyPlan sp
where sp.Ou.Id = :ouId and sp.StudyYear.Id = :studyYearId")
                .SetParameter("ouId", ouId)
                .SetParameter("studyYearId", studyYearId)
                .UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Stores the plan as given; the one-plan-per-year rule is the caller's check
        /// (IsStudyPlanExist).
        /// </summary>
        public void CreateStudyPlan(StudyPlan plan)
        {
            Save(plan);
        }
    }
}
