using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik76
{
    /// <summary>
    /// Строка отчета РИК-76: значения для городской и сельской местности.
    /// </summary>
    [Serializable]
    public class Rik76Info
    {
        public string NumberOfRow { get; set; }
        public string TypeOfOu { get; set; }
        public long QuantityOfCityOu { get; set; }
        public long QuantityOfvillageOu { get; set; }

        /// <summary>
        /// Adds the values of every given row to this one. Labels stay as they are.
        /// </summary>
        public void Sum(IEnumerable<Rik76Info> rows)
        {
            foreach (var row in rows)
            {
                QuantityOfCityOu += row.QuantityOfCityOu;
                QuantityOfvillageOu += row.QuantityOfvillageOu;
            }
        }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Rik76Info operator +(Rik76Info a, Rik76Info b)
        {
            var result = new Rik76Info
            {
                NumberOfRow = a.NumberOfRow,
                TypeOfOu = a.TypeOfOu,
                QuantityOfCityOu = a.QuantityOfCityOu + b.QuantityOfCityOu,
                QuantityOfvillageOu = a.QuantityOfvillageOu + b.QuantityOfvillageOu
            };
            return result;
        }
    }
}
