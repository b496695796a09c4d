using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D4
{
    /// <summary>
    /// Отчёт Д-4 (2009): разделы по городским и сельским учреждениям и значение строки 70 по
    /// муниципалитету.
    /// </summary>
    [Serializable]
    public class DtoD4ReportData : DtoReport
    {
        /// <summary>
        /// Учебный год текстом.
        /// </summary>
        public string StudyYear { get; set; }

        /// <summary>
        /// Null when no school passed the filter.
        /// </summary>
        public List<DtoD4Table> Tables { get; set; }

        public int Line70 { get; set; }
    }
}
