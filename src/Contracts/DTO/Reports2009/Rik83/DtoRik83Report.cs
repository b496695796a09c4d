using System;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Отчёт РИК-83 (2009) или одна его часть в сводном отчёте: строки таблицы (части 1 и 2) и
    /// медицинские работники.
    /// </summary>
    [Serializable]
    public class DtoRik83Report : DtoReport
    {
        /// <summary>
        /// Номер части сводного отчёта (пусто для обычного отчёта).
        /// </summary>
        public string PartNumber { get; set; }

        /// <summary>
        /// Заголовок части сводного отчёта (пусто для обычного отчёта).
        /// </summary>
        public string PartTitle { get; set; }

        /// <summary>
        /// Null in an empty report (no schools).
        /// </summary>
        public DtoRik83ReportTableLinePart1[] TablePart1 { get; set; }

        public DtoRik83ReportTableLinePart2[] TablePart2 { get; set; }

        /// <summary>
        /// Показывать ли сведения о медицинских работниках.
        /// </summary>
        public bool ShowMedics { get; set; }

        /// <summary>
        /// Показывать ли три строки медицинских работников (всего, врачи, средний персонал).
        /// </summary>
        public bool Show3MedicLines { get; set; }

        public int TotalMedics { get; set; }
        public int Doctors { get; set; }
        public int Nurses { get; set; }
        public int WomanMedics { get; set; }
    }
}
