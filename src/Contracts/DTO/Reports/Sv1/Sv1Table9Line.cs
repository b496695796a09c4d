using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 9 отчета СВ-1: помещения вечерних школ.
    /// </summary>
    [Serializable]
    public class Sv1Table9Line
    {
        public Sv1Table9Line(string lineNumber, string name)
        {
            LineNumber = lineNumber;
            Name = name;
        }

        public string LineNumber { get; set; }
        public string Name { get; set; }
        public int OuCount { get; set; }
        public double TotalSquare { get; set; }
        public double TotalClassrooms { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Sv1Table9Line operator +(Sv1Table9Line a, Sv1Table9Line b)
        {
            var result = new Sv1Table9Line(a.LineNumber, a.Name)
            {
                OuCount = a.OuCount + b.OuCount,
                TotalSquare = a.TotalSquare + b.TotalSquare,
                TotalClassrooms = a.TotalClassrooms + b.TotalClassrooms
            };
            return result;
        }
    }
}
