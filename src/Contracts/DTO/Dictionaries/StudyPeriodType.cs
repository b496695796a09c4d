// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Деление учебного года на периоды аттестации (SchoolClass.StudyPeriodType).
    /// </summary>
    public enum StudyPeriodType
    {
        /// <summary>Четверти.</summary>
        Quarter,

        /// <summary>Триместры.</summary>
        Trimester,

        /// <summary>Полугодия.</summary>
        Semester
    }
}
