using System;
using System.Collections.Generic;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     Табель ученика за учебный год: строки отметок и пропусков и решение по итогам года.
    /// </summary>
    [Serializable]
    public class StudentTabelReport
    {
        public Fio Fio { get; set; }
        public string ClassText { get; set; }
        /// <summary>
        /// Study year as "2010/2011".
        /// </summary>
        public string StudyYear { get; set; }
        public List<StudentTabelLine> Lines { get; set; }
        /// <summary>
        /// Outcome of the year from the newest promotion or repeat-year order, e.g. "переведен в
        /// 6 класс"; empty when the year has no such order.
        /// </summary>
        public string YearResult { get; set; }
        public string OrderNumber { get; set; }
        public string OrderDate { get; set; }
    }
}
