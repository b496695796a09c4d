using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 2 отчета СВ-1: численность учеников по режиму занятий.
    /// </summary>
    [Serializable]
    public class Sv1Table2Line
    {
        public Sv1Table2Line(int number, string name)
        {
            Number = number;
            Name = name;
        }

        public int Number { get; set; }
        public string Name { get; set; }
        public int Students { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Sv1Table2Line operator +(Sv1Table2Line a, Sv1Table2Line b)
        {
            var result = new Sv1Table2Line(a.Number, a.Name)
            {
                Students = a.Students + b.Students
            };
            return result;
        }
    }
}
