/*
 * Base DAO for StudyPlan: load a plan, or check that one exists, by ou id and study year id, and
 * create a plan.
 */
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IStudyPlanDao : IBaseDao<StudyPlan>
    {
         StudyPlan Get(long ouId, long studyYearId);
         bool IsStudyPlanExist(long ouId, long studyYearId);
         void CreateStudyPlan(StudyPlan plan);
    }
}
