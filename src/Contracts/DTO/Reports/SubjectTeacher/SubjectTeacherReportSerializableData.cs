using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.SubjectTeacher
{
    /// <summary>
    /// Отчет учителя-предметника.
    /// </summary>
    [Serializable]
    public class SubjectTeacherReportSerializableData
    {
        public string Fio { get; set; }
        public string Period { get; set; }
        /// <summary>
        /// Rows by period, group and subject; the totals row comes last.
        /// </summary>
        public List<SubjectTeacherReportData> ReportData { get; set; }
        public List<SubjectTeacherReportData2> NeattReportData { get; set; }
    }
}
