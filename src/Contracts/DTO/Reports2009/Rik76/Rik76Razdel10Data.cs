using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка раздела 10 отчёта РИК-76 (кружки): всего и на платной основе, в городе и на селе.
    /// </summary>
    [Serializable]
    public class Rik76Razdel10Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int CityAll { get; set; }
        public int CityPay { get; set; }
        public int VillageAll { get; set; }
        public int VillagePay { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the counts are added over the
        /// rows.
        /// </summary>
        public static Rik76Razdel10Data Sum(string text, string rowNum, IEnumerable<Rik76Razdel10Data> rows)
        {
            var list = rows.ToList();
            return new Rik76Razdel10Data
                       {
                           Text = text,
                           RowNum = rowNum,
                           CityAll = list.Sum(row => row.CityAll),
                           CityPay = list.Sum(row => row.CityPay),
                           VillageAll = list.Sum(row => row.VillageAll),
                           VillagePay = list.Sum(row => row.VillagePay)
                       };
        }
    }
}
