using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.StudyPeriodResult
{
    /// <summary>
    /// Отчет об итогах учебного периода.
    /// </summary>
    [Serializable]
    public class StudyPeriodResultReportData
    {
        public string StudyPeriod { get; set; }
        public List<StudyPeriodResultInfo> Info { get; set; }
        public StudyPeriodResultInfo Total { get; set; }
    }
}
