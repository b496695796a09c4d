using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.GraduatesDistribution
{
    /// <summary>
    /// Отчет о распределении выпускников основной и средней школы.
    /// </summary>
    [Serializable]
    public class GraduatesDistributionReportSerializableData : DtoReport
    {
        /// <summary>
        /// One row per school, then the totals row.
        /// </summary>
        public List<BaseSchoolGraduatesDistribution> BaseSchool { get; set; }
        /// <summary>
        /// One row per school, then the totals row.
        /// </summary>
        public List<FullSchoolGraduatesDistribution> FullSchool { get; set; }
        public int StudyYear { get; set; }
        public string MuoName { get; set; }
    }
}
