using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D8
{
    /// <summary>
    /// Строка раздела 6 отчёта Д-8 (профили обучения в 10-12 классах): учреждения, классы и
    /// обучающиеся.
    /// </summary>
    [Serializable]
    public class D8Table6Row
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int OuCount { get; set; }
        public int ClassesCount { get; set; }
        public int StudentsCount { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the three counts are added
        /// over the rows.
        /// </summary>
        public static D8Table6Row Sum(string text, string rowNum, IEnumerable<D8Table6Row> rows)
        {
            var list = rows.ToList();
            return new D8Table6Row
                       {
                           Text = text,
                           RowNum = rowNum,
                           OuCount = list.Sum(row => row.OuCount),
                           ClassesCount = list.Sum(row => row.ClassesCount),
                           StudentsCount = list.Sum(row => row.StudentsCount)
                       };
        }
    }
}
