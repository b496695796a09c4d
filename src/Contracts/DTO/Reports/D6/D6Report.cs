/*
 * Carries the Д-6 report data on top of DtoReport: the study year, a list of per-institution
 * D6Info rows, a ClassComplectLess15 count, three extra integers and eight row lists.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D6
{
    /// <summary>
    /// Данные отчета Д-6 (сведения о сети дневных общеобразовательных учреждений).
    /// </summary>
    [Serializable]
    public class D6Report : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        public long ClassComplectLess15 { get; set; }
        public int AddPar07 { get; set; }
        public int AddPar08 { get; set; }
        public int AddPar09 { get; set; }
        public List<D6Info> InfoList { get; set; }
        /// <summary>
        /// Table1 and the six Table3x and Table4x lists share the D6TableLine1 row shape; only
        /// Table2 uses D6TableLine2.
        /// </summary>
        public List<D6TableLine1> Table1 { get; set; }
        public List<D6TableLine2> Table2 { get; set; }
        public List<D6TableLine1> Table31 { get; set; }
        public List<D6TableLine1> Table32 { get; set; }
        public List<D6TableLine1> Table33 { get; set; }
        public List<D6TableLine1> Table41 { get; set; }
        public List<D6TableLine1> Table42 { get; set; }
        public List<D6TableLine1> Table43 { get; set; }
    }
}
