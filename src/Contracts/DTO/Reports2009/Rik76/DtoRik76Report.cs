using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Отчёт РИК-76 (2009): таблицы раздела 1 и разделы 2-10.
    /// </summary>
    [Serializable]
    public class DtoRik76Report : DtoReport
    {
        public DtoStudyYear ThisYear { get; set; }

        /// <summary>
        /// Число учреждений.
        /// </summary>
        public List<Rik76Table11Data> Table11 { get; set; }

        /// <summary>
        /// Численность обучающихся.
        /// </summary>
        public List<Rik76Table12Data> Table12 { get; set; }

        /// <summary>
        /// Строки 24-27 под таблицей обучающихся.
        /// </summary>
        public List<Rik76OneValueData> Table12Bottom { get; set; }

        /// <summary>
        /// Таблица 3 раздела 1: обучающиеся в школах-интернатах (без коррекционных).
        /// </summary>
        public List<Rik76Table12Data> Table13 { get; set; }

        public List<Rik76Razdel23Data> Razdel2 { get; set; }
        public List<Rik76Razdel23Data> Razdel3 { get; set; }
        public List<Rik76Razdel4Data> Razdel4 { get; set; }
        public Rik76OneValueData Razdel422 { get; set; }
        public Rik76Razdel423Data Razdel423 { get; set; }
        public List<Rik76Razdel5Data> Razdel5 { get; set; }
        public Rik76OneValueData Razdel516 { get; set; }
        public List<Rik76OneValueData> Razdel7 { get; set; }
        public Rik76Razdel8Data Razdel8 { get; set; }
        public List<Rik76OneValueData> Razdel9 { get; set; }
        public List<Rik76Razdel10Data> Razdel10 { get; set; }
    }
}
