using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Ege
{
    /// <summary>
    /// Список учеников, зарегистрированных на экзамен (ЕГЭ или другое тестирование).
    /// </summary>
    [Serializable]
    public class DtoEgeReport : DtoReport
    {
        public List<DtoEgeReportGroup> Groups { get; set; }
        public List<string> Subjects { get; set; }
        /// <summary>
        /// One row per school with a count per entry of Subjects, then the totals row.
        /// </summary>
        public List<DtoEgeReportOu> Ous { get; set; }
    }
}
