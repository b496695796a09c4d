using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка таблиц 2 и 3 раздела 1 отчёта РИК-76 (обучающиеся): в учреждениях (включая филиалы) и
    /// в филиалах, в городе и на селе.
    /// </summary>
    [Serializable]
    public class Rik76Table12Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int OuCity { get; set; }
        public int OuVillage { get; set; }
        public int FilialCity { get; set; }
        public int FilialVillage { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the counts are added over the
        /// rows.
        /// </summary>
        public static Rik76Table12Data Sum(string text, string rowNum, IEnumerable<Rik76Table12Data> rows)
        {
            var list = rows.ToList();
            return new Rik76Table12Data
                       {
                           Text = text,
                           RowNum = rowNum,
                           OuCity = list.Sum(row => row.OuCity),
                           OuVillage = list.Sum(row => row.OuVillage),
                           FilialCity = list.Sum(row => row.FilialCity),
                           FilialVillage = list.Sum(row => row.FilialVillage)
                       };
        }
    }
}
