using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 5 отчёта СВ-1: обучающиеся по языку обучения.
    /// </summary>
    [Serializable]
    public class DtoSv1Table5Line
    {
        public DtoSv1Table5Line()
        {
        }

        public DtoSv1Table5Line(string lineNumber, string name, long number)
        {
            LineNumber = lineNumber;
            Name = name;
            Number = number;
        }

        /// <summary>
        /// The line number is written as is (no padding).
        /// </summary>
        public DtoSv1Table5Line(int lineNumber, string name, long number)
            : this(lineNumber.ToString(), name, number)
        {
        }

        public string LineNumber { get; set; }

        /// <summary>
        /// Язык.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Численность обучающихся.
        /// </summary>
        public long Number { get; set; }
    }
}
