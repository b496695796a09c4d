using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.StudyPlan;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for the class plans of a school study plan.
    /// </summary>
    public class StudyPlanForClassDao : BaseDao<StudyPlanForClass>, IStudyPlanForClassDao
    {
        public IList<StudyPlanForClass> GetStudyPlans(long studyPlanId)
        {
            return session.CreateQuery("from StudyPlanForClass spfc where spfc.StudyPlan.Id = :studyPlanId order by spfc.ClassType")
                .SetParameter("studyPlanId", studyPlanId)
                .List<StudyPlanForClass>();
        }

        public IList<DtoSubjectHours> GetSubjHoursList(long studyPlanForClassId)
        {
            return GetSubjectHours(studyPlanForClassId).Select(t => t.ToDtoSubjectHours()).ToList();
        }

        /// <summary>
        /// Deletes the plan's subject hours before the plan, so none is left pointing at a removed
        /// plan. Lessons on those hours are not deleted; check LessonDao.StudyPlanHasLessons first.
        /// </summary>
        public override void Delete(long studyPlanForClassId)
        {
            foreach (var subjectHours in GetSubjectHours(studyPlanForClassId))
                session.Delete(subjectHours);
            Delete(Get(studyPlanForClassId));
        }

        private IList<SubjectHours> GetSubjectHours(long studyPlanForClassId)
        {
            return session.CreateQuery("from SubjectHours sh where sh.StudyPlan.Id = :studyPlanForClassId")
                .SetParameter("studyPlanForClassId", studyPlanForClassId)
                .List<SubjectHours>();
        }
    }
}
