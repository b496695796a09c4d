/*
 * Carries the data of the D-8 report as a serializable DtoReport: the study year, table 1 with its
 * own row type and tables 2 to 5.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.StudyYear;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D8
{
    /// <summary>
    /// Данные отчета Д-8.
    /// </summary>
    [Serializable]
    public class D8SerializableData : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public List<Table1Row> Table1 { get; set; }
        /// <summary>
        /// Tables 2, 3, 4 and 5 share the Table2to5Row type.
        /// </summary>
        public List<Table2to5Row> Table2 { get; set; }
        public List<Table2to5Row> Table3 { get; set; }
        public List<Table2to5Row> Table4 { get; set; }
        public List<Table2to5Row> Table5 { get; set; }
    }
}
