using System;
using System.Collections.Generic;
using Contracts.DTO.Reports.Sv1;
using Contracts.DTO.Reports.Sv1.Table3;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Xsd
{
    /// <summary>
    /// Данные отчета СВ-1 (вечерние (сменные) общеобразовательные учреждения).
    /// </summary>
    [Serializable]
    public class SV1Data : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        /// <summary>
        /// Null when there is no previous study year; table 4 is then left empty.
        /// </summary>
        public DtoStudyYear PrevYear { get; set; }
        public SV1Table1Data Table1 { get; set; }
        public List<Sv1Table2Line> Table2 { get; set; }
        public Sv1Table3Data Table3 { get; set; }
        public Sv1Table4 Table4 { get; set; }
        public List<Sv1Table5Line> Table5 { get; set; }
        public Sv1Table6Data Table6 { get; set; }
        public Sv1Table7Data Table7 { get; set; }
        public List<Sv1Table8Line> Table8 { get; set; }
        public List<Sv1Table9Line> Table9 { get; set; }
    }
}
