using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка разделов 2 и 3 отчёта РИК-76: значения по городским и сельским учреждениям.
    /// </summary>
    [Serializable]
    public class Rik76Razdel23Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int OuCity { get; set; }
        public int OuVillage { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the counts are added over the
        /// rows.
        /// </summary>
        public static Rik76Razdel23Data Sum(string text, string rowNum, IEnumerable<Rik76Razdel23Data> rows)
        {
            var list = rows.ToList();
            return new Rik76Razdel23Data
                       {
                           Text = text,
                           RowNum = rowNum,
                           OuCity = list.Sum(row => row.OuCity),
                           OuVillage = list.Sum(row => row.OuVillage)
                       };
        }
    }
}
