using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InOutLists
{
    /// <summary>
    /// Список учеников, прибывших за период.
    /// </summary>
    [Serializable]
    public class EnteredListReportData : DtoReport
    {
        public string Title { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Not set when the report has no schools.
        /// </summary>
        public IList<DtoEnteredStudent> Students { get; set; }
    }
}
