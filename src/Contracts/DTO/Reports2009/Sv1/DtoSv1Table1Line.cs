using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 1 отчёта СВ-1: учреждения, обучающиеся, учителя и консультационные пункты.
    /// </summary>
    [Serializable]
    public class DtoSv1Table1Line
    {
        public DtoSv1Table1Line()
        {
        }

        public DtoSv1Table1Line(int lineNumber, string caption)
        {
            LineNumber = lineNumber;
            Caption = caption;
        }

        public int LineNumber { get; set; }
        public string Caption { get; set; }
        public int OuNumber { get; set; }
        public int Students { get; set; }
        public int Teachers { get; set; }
        public int Consultancy { get; set; }
        public int StudentsConsulted { get; set; }

        /// <summary>
        /// Adds the counts of line to this line; number and caption stay.
        /// </summary>
        public void AddLine(DtoSv1Table1Line line)
        {
            OuNumber += line.OuNumber;
            Students += line.Students;
            Teachers += line.Teachers;
            Consultancy += line.Consultancy;
            StudentsConsulted += line.StudentsConsulted;
        }
    }
}
