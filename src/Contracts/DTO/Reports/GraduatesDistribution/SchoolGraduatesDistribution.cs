using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.GraduatesDistribution
{
    /// <summary>
    /// Распределение выпускников одного учреждения: общие для основной и средней школы колонки.
    /// </summary>
    [Serializable]
    public class SchoolGraduatesDistribution
    {
        public string OuName { get; set; }
        public long Total { get; set; }
        /// <summary>
        /// Graduates with no activity or an activity that fits no column.
        /// </summary>
        public long Other { get; set; }
        public int PTU { get; set; }
        public int SSUZ { get; set; }
        public int Courses { get; set; }
        public int Work { get; set; }
        public int NoWorkNoStudy { get; set; }
        public int OutOfRF { get; set; }
        public int Colony { get; set; }
        public int Attestat { get; set; }
        public int Spravka { get; set; }
    }
}
