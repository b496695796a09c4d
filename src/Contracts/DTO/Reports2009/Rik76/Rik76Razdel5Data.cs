using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка раздела 5 отчёта РИК-76 (обучающиеся по возрасту): возраст, год рождения, обучающиеся
    /// и девочки в городе и на селе, из них в 10-12 классах.
    /// </summary>
    [Serializable]
    public class Rik76Razdel5Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }

        /// <summary>
        /// Возраст, лет.
        /// </summary>
        public int Years { get; set; }

        /// <summary>
        /// Год рождения текстом.
        /// </summary>
        public string BirthYear { get; set; }

        public int CityStudents { get; set; }
        public int CityGirls { get; set; }
        public int VillageStudents { get; set; }
        public int VillageGirls { get; set; }
        public int HighClassesCount { get; set; }

        /// <summary>
        /// Builds a summary row with the given text and row number; the counts are added over the
        /// rows. Years and BirthYear describe a single age and stay unset.
        /// </summary>
        public static Rik76Razdel5Data Sum(string text, string rowNum, IEnumerable<Rik76Razdel5Data> rows)
        {
            var list = rows.ToList();
            return new Rik76Razdel5Data
                       {
                           Text = text,
                           RowNum = rowNum,
                           CityStudents = list.Sum(row => row.CityStudents),
                           CityGirls = list.Sum(row => row.CityGirls),
                           VillageStudents = list.Sum(row => row.VillageStudents),
                           VillageGirls = list.Sum(row => row.VillageGirls),
                           HighClassesCount = list.Sum(row => row.HighClassesCount)
                       };
        }
    }
}
