/*
 * Holds one row of a subject teacher's report: for one group, subject and period, it counts pupils
 * by mark and by reason for having no mark, and adds three computed ratios. It has no logic, so
 * whoever builds the row fills every value.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.SubjectTeacher
{
    /// <summary>
    /// Строка отчета учителя-предметника: итоги по группе и предмету за период.
    /// </summary>
    [Serializable]
    public class SubjectTeacherReportData
    {
        public string ClassGroup { get; set; }
        public string Subject { get; set; }
        public string Period { get; set; }
        /// <summary>
        /// Marks the totals row, which the report's list places after the ordinary rows.
        /// </summary>
        public bool IsTotalLine { get; set; }
        public int Total { get; set; }
        public int Attest2 { get; set; }
        public int Attest3 { get; set; }
        public int Attest4 { get; set; }
        public int Attest5 { get; set; }
        public int NotPassedBySickness { get; set; }
        public int NotPassedWithReason { get; set; }
        public int NotPassedWithoutReason { get; set; }
        public int NotPassedCauseNotUsed { get; set; }
        /// <summary>
        /// These are stored values: nothing here recomputes them when the counts above change.
        /// </summary>
        public double AvgMark { get; set; }
        public double ProgressPercent { get; set; }
        public double QualityPercent { get; set; }
    }
}
