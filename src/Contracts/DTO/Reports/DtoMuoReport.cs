using System;
using Contracts.Expressions;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports
{
    /// <summary>
    /// Отчет органа управления образованием: к данным отчета добавляются реквизиты органа.
    /// </summary>
    [Serializable]
    public class DtoMuoReport : DtoReport
    {
        /// <summary>
        /// Filled by ReportGenerator.Generate after the body of the report is built.
        /// </summary>
        public RegionReportParameters Parameters { get; set; }
    }
}
