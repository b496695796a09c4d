using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.GraduatesDistribution
{
    /// <summary>
    /// Распределение выпускников основной школы.
    /// </summary>
    [Serializable]
    public class BaseSchoolGraduatesDistribution : SchoolGraduatesDistribution
    {
        public int Attestat5 { get; set; }
        public int EveningSchool { get; set; }
        public int In10Class { get; set; }
    }
}
