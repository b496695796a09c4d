using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D6
{
    /// <summary>
    /// Сведения об одном учреждении для отчета Д-6.
    /// </summary>
    [Serializable]
    public class D6Info
    {
        public bool IsCitySchool { get; set; }
        public long StudentCount { get; set; }
        /// <summary>
        /// Classes and class complects, without correction classes. 0 when the school has no
        /// study plan.
        /// </summary>
        public long ClassCount { get; set; }
        public string OuKod { get; set; }
        /// <summary>
        /// 1 for a beginner school, 2 for a basic school, 3 for a full school, 0 when unknown.
        /// </summary>
        public int OuType { get; set; }
        public int TeacherCount { get; set; }
        public long ClassComplectLess15 { get; set; }
    }
}
