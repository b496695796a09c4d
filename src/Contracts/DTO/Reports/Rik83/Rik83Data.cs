using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik83
{
    /// <summary>
    /// Данные отчета РИК-83 (численность и состав педагогических работников).
    /// </summary>
    [Serializable]
    public class Rik83Data : DtoReport
    {
        public List<Rik83Row> T1 { get; set; }
        public List<Rik83Row> T2 { get; set; }
        public List<Rik83Row> T3 { get; set; }
        public List<Rik83Stat> WorkerStats { get; set; }
        public Rik83Property OtherStats { get; set; }
    }
}
