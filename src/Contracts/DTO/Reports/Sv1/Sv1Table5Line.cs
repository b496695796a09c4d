using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 5 отчета СВ-1: численность учеников по языку обучения.
    /// </summary>
    [Serializable]
    public class Sv1Table5Line
    {
        public Sv1Table5Line(string lineNumber, string name, long number)
        {
            LineNumber = lineNumber;
            Name = name;
            Number = number;
        }

        public Sv1Table5Line(int lineNumber, string name, long number)
            : this(lineNumber.ToString(), name, number)
        {
        }

        public string LineNumber { get; set; }
        public string Name { get; set; }
        public long Number { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Sv1Table5Line operator +(Sv1Table5Line a, Sv1Table5Line b)
        {
            var result = new Sv1Table5Line(a.LineNumber, a.Name, 0)
            {
                Number = a.Number + b.Number
            };
            return result;
        }
    }
}
