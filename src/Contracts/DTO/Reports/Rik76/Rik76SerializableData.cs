/*
 * Holds every table of the RIK-76 report on top of DtoReport: lists of rows per section, single
 * rows kept outside those lists, and two study years.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik76
{
    /// <summary>
    /// Данные отчета РИК-76.
    /// </summary>
    [Serializable]
    public class Rik76SerializableData : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }
        public DtoStudyYear LastYear { get; set; }
        public List<Rik76Info> Table1 { get; set; }
        public List<Rik76Info> Table1_4 { get; set; }
        public List<Rik76Info> QuantityClasses { get; set; }
        public List<Rik76Info> RazdelIII { get; set; }
        public List<Rik76Info> RazdelV { get; set; }
        public List<Rik76Info5> Table5 { get; set; }
        /// <summary>
        /// Table5Str22 and Table5Str23 are separate Rik76Info5 rows rather than entries of Table5,
        /// so a Sum over Table5 leaves them out.
        /// </summary>
        public Rik76Info5 Table5Str22 { get; set; }
        public Rik76Info5 Table5Str23 { get; set; }
        public List<Rik76Info6> Razdel6 { get; set; }
        /// <summary>
        /// Likewise Razdel6Itogo and Razdel6Post are not part of Razdel6, and Razdel9 is a single
        /// row rather than a list.
        /// </summary>
        public Rik76Info6 Razdel6Itogo { get; set; }
        public Rik76Info6 Razdel6Post { get; set; }
        public List<Rik76Info> Razdel8 { get; set; }
        public Rik76Info Razdel9 { get; set; }
        public List<Rik76Info> Razdel10 { get; set; }
        public List<Rik76Info11> Razdel11 { get; set; }
    }
}
