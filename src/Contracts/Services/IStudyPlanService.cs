using Contracts.DTO;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Учебные планы.
    /// </summary>
    public interface IStudyPlanService
    {
        /// <summary>
        /// Учебный план ОУ на учебный год.
        /// </summary>
        DtoStudyPlan Get(long ouId, long studyYearId);
    }
}
