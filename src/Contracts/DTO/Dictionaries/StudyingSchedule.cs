// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Режим занятий класса или ОУ (SchoolClass.StudyingSchedule, Ou.StudyingSchedule). Only stored
    /// and passed on; no member is named in code.
    /// </summary>
    public enum StudyingSchedule
    {
    }
}
