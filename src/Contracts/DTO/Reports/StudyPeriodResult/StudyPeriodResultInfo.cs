/*
 * Holds one row of the study period results: a class type caption with pupil counts and two
 * percentages, all filled in elsewhere.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.StudyPeriodResult
{
    /// <summary>
    /// Строка отчета об итогах учебного периода по параллели.
    /// </summary>
    [Serializable]
    public class StudyPeriodResultInfo
    {
        public string ClassType { get; set; }
        public int Total { get; set; }
        public int Attest { get; set; }
        public int NotPassedBySickness { get; set; }
        public int NotPassedWithReason { get; set; }
        public int NotPassedWithoutReason { get; set; }
        public int Students5 { get; set; }
        public int Students4 { get; set; }
        public int Students2 { get; set; }
        /// <summary>
        /// ProgressPercent and QualityPercent are stored as given; nothing here ties them to Total
        /// or to the other counts.
        /// </summary>
        public double ProgressPercent { get; set; }
        public double QualityPercent { get; set; }
    }
}
