using Contracts.DTO;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Services.Interfaces;

namespace DB.Services.Impl
{
    public class StudyPlanService : IStudyPlanService
    {
        public IStudyPlanDao StudyPlanDao { private get; set; }
        public IConverterService ConverterService { private get; set; }

        /// <summary>
        /// Null when the school has no study plan for the year.
        /// </summary>
        public DtoStudyPlan Get(long ouId, long studyYearId)
        {
            var plan = StudyPlanDao.Get(ouId, studyYearId);
            return plan == null ? null : ConverterService.ToDtoStudyPlan(plan);
        }
    }
}
