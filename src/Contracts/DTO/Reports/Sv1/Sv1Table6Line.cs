using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 6 отчета СВ-1: численность учеников по возрасту.
    /// </summary>
    [Serializable]
    public class Sv1Table6Line
    {
        public int Age15andBelow { get; set; }
        public int Age1617 { get; set; }
        public int Age1829 { get; set; }
        public int Age30andElder { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Sv1Table6Line operator +(Sv1Table6Line a, Sv1Table6Line b)
        {
            var result = new Sv1Table6Line
            {
                Age15andBelow = a.Age15andBelow + b.Age15andBelow,
                Age1617 = a.Age1617 + b.Age1617,
                Age1829 = a.Age1829 + b.Age1829,
                Age30andElder = a.Age30andElder + b.Age30andElder
            };
            return result;
        }
    }
}
