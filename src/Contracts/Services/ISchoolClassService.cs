using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Классы ОУ.
    /// </summary>
    public interface ISchoolClassService
    {
        /// <summary>
        /// Число классов и класс-комплектов учебного плана с типами от from до to.
        /// </summary>
        int GetClassesAndComplectsCountByRange(long studyPlanId, ClassType from, ClassType to);

        /// <summary>
        /// То же без коррекционных классов.
        /// </summary>
        int GetClassesAndComplectsCountWithOutCorrByRange(long studyPlanId, ClassType from, ClassType to);
    }
}
