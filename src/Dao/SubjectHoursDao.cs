using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for subject hours. The study plan here is a class plan (StudyPlanForClass), the
    /// one SubjectHours.StudyPlan refers to.
    /// </summary>
    public class SubjectHoursDao : BaseDao<SubjectHours>, ISubjectHoursDao
    {
        public IList<SubjectHours> GetForStudyPlan(long studyPlanId)
        {
            return session.CreateQuery("from SubjectHours sh where sh.StudyPlan.Id = :studyPlanId")
                .SetParameter("studyPlanId", studyPlanId)
                .List<SubjectHours>();
        }

        /// <summary>
        /// 0 when the plan has no hours for the group.
        /// </summary>
        public double GetFederalHours(long studyPlanId, GroupSubject groupSubject)
        {
            return SumHours("sh.HoursFederal", studyPlanId, groupSubject);
        }

        public double GetRegionalHours(long studyPlanId, GroupSubject groupSubject)
        {
            return SumHours("sh.HoursRegional", studyPlanId, groupSubject);
        }

        /// <summary>
        /// hoursProperty is a fixed property path of sh, never caller input.
        /// </summary>
        private double SumHours(string hoursProperty, long studyPlanId, GroupSubject groupSubject)
        {
            return session.CreateQuery("select sum(" + hoursProperty + @") from SubjectHours sh
where sh.StudyPlan.Id = :studyPlanId and sh.GroupSubject = :groupSubject")
                .SetParameter("studyPlanId", studyPlanId)
                .SetParameter("groupSubject", groupSubject)
                .UniqueResult<double?>() ?? 0;
        }
    }
}
