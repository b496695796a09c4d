using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка раздела 4 отчёта РИК-76 (классы по параллелям): классы, обучающиеся, оставленные на
    /// повторный год и принятые, в городе и на селе; девочки.
    /// </summary>
    [Serializable]
    public class Rik76Razdel4Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int CityClasses { get; set; }
        public int CityStudents { get; set; }
        public int CityStayAnotherYear { get; set; }
        public int CityEntered { get; set; }
        public int VillageClasses { get; set; }
        public int VillageStudents { get; set; }
        public int VillageStayAnotherYear { get; set; }
        public int VillageEntered { get; set; }
        public int Girls { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the counts are added over the
        /// rows.
        /// </summary>
        public static Rik76Razdel4Data Sum(string text, string rowNum, IEnumerable<Rik76Razdel4Data> rows)
        {
            var list = rows.ToList();
            return new Rik76Razdel4Data
                       {
                           Text = text,
                           RowNum = rowNum,
                           CityClasses = list.Sum(row => row.CityClasses),
                           CityStudents = list.Sum(row => row.CityStudents),
                           CityStayAnotherYear = list.Sum(row => row.CityStayAnotherYear),
                           CityEntered = list.Sum(row => row.CityEntered),
                           VillageClasses = list.Sum(row => row.VillageClasses),
                           VillageStudents = list.Sum(row => row.VillageStudents),
                           VillageStayAnotherYear = list.Sum(row => row.VillageStayAnotherYear),
                           VillageEntered = list.Sum(row => row.VillageEntered),
                           Girls = list.Sum(row => row.Girls)
                       };
        }
    }
}
