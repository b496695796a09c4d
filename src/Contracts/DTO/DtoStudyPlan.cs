using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Учебный план ОУ на учебный год.
    /// </summary>
    [Serializable]
    public class DtoStudyPlan : DtoIdentified
    {
        public long? OuId { get; set; }
        public long? StudyYearId { get; set; }
    }
}
