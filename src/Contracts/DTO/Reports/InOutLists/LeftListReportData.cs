using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InOutLists
{
    /// <summary>
    /// Список учеников, выбывших за период.
    /// </summary>
    [Serializable]
    public class LeftListReportData : DtoReport
    {
        public string Title { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Not set when the report has no schools.
        /// </summary>
        public IList<DtoLeftStudent> Students { get; set; }
    }
}
