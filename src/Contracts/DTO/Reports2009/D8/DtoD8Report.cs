/*
 * Holds a serializable D-8 report: a study year and one row list per section.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D8
{
    /// <summary>
    /// Отчёт Д-8 (2009): разделы 1-6.
    /// </summary>
    [Serializable]
    public class DtoD8Report : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public List<D8Table1Row> Table1 { get; set; }
        /// <summary>
        /// Sections 2 to 5 share one row type with class and student counts only, and no
        /// institution count.
        /// </summary>
        public List<D8Table2To5Row> Table2 { get; set; }
        public List<D8Table2To5Row> Table3 { get; set; }
        public List<D8Table2To5Row> Table4 { get; set; }
        public List<D8Table2To5Row> Table5 { get; set; }
        public List<D8Table6Row> Table6 { get; set; }
    }
}
