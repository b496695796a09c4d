using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.GraduatesDistribution
{
    /// <summary>
    /// Распределение выпускников средней (полной) школы.
    /// </summary>
    [Serializable]
    public class FullSchoolGraduatesDistribution : SchoolGraduatesDistribution
    {
        public int Gold { get; set; }
        public int Silver { get; set; }
        public int VSRF { get; set; }
        public int VUZ { get; set; }
    }
}
