using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.TeachingLoads
{
    /// <summary>
    /// Отчет о педагогической нагрузке.
    /// </summary>
    [Serializable]
    public class TeachingLoadReportData : DtoReport
    {
        public List<TeachingLoadInfo> Table { get; set; }
    }
}
