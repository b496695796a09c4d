using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D6
{
    /// <summary>
    /// Строка справки к таблице 3 отчёта Д-6: текст, номер строки, значение и единица измерения.
    /// </summary>
    [Serializable]
    public class DtoD6Table3Spravka
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int Value { get; set; }
        public string Measurement { get; set; }

        /// <summary>
        /// Builds a summary row: the given text and row number, Value added over the rows. The
        /// unit is taken from the first row (null when there are none).
        /// </summary>
        public static DtoD6Table3Spravka Sum(string text, string rowNum, IEnumerable<DtoD6Table3Spravka> rows)
        {
            var list = rows.ToList();
            return new DtoD6Table3Spravka
                       {
                           Text = text,
                           RowNum = rowNum,
                           Value = list.Sum(row => row.Value),
                           Measurement = list.Select(row => row.Measurement).FirstOrDefault()
                       };
        }
    }
}
