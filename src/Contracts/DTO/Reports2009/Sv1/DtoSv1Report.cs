using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D4;
using Contracts.DTO.Reports2009.Rik83;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Отчёт СВ-1 (2009, вечерние (сменные) учреждения и классы): таблицы 1-10.
    /// </summary>
    [Serializable]
    public class DtoSv1Report : DtoReport
    {
        public DtoStudyYear StudyYear { get; set; }
        public DtoStudyYear PrevYear { get; set; }

        public List<DtoSv1Table1Line> Table1 { get; set; }
        public List<DtoSv1Table2Line> Table2 { get; set; }
        public DtoSv1Table3 Table3 { get; set; }
        public DtoSv1Table4 Table4 { get; set; }
        public List<DtoSv1Table5Line> Table5 { get; set; }
        public DtoSv1Table6 Table6 { get; set; }

        /// <summary>
        /// Книжный фонд вечерних школ.
        /// </summary>
        public DtoSv1Table7 Table7 { get; set; }

        /// <summary>
        /// Материальная база вечерних школ - строки отчёта Д-4.
        /// </summary>
        public List<DtoD4Line> Table8 { get; set; }

        public List<DtoSv1Table9Line> Table9 { get; set; }

        /// <summary>
        /// Работники - отчёт РИК-83 по вечерним школам и классам.
        /// </summary>
        public DtoRik83Report Table10 { get; set; }
    }
}
