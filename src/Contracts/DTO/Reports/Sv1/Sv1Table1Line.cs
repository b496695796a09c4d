using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 1 отчета СВ-1: число учреждений, учеников и учителей.
    /// </summary>
    [Serializable]
    public class Sv1Table1Line
    {
        public Sv1Table1Line(int number, string name)
        {
            Number = number;
            Name = name;
        }

        public int Number { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Heading shown above the line, such as "Кроме того".
        /// </summary>
        public string Caption { get; set; }
        public int OuNumber { get; set; }
        public int Students { get; set; }
        public int Teachers { get; set; }
        public int Consultancy { get; set; }
        public int StudentsConsulted { get; set; }

        /// <summary>
        /// Adds the counters of line to this one.
        /// </summary>
        public void AddLine(Sv1Table1Line line)
        {
            OuNumber += line.OuNumber;
            Students += line.Students;
            Teachers += line.Teachers;
            Consultancy += line.Consultancy;
            StudentsConsulted += line.StudentsConsulted;
        }
    }
}
