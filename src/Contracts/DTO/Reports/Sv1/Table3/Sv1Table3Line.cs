using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Строка таблицы 3 отчета СВ-1: классы и ученики вечерних школ по ступеням.
    /// </summary>
    [Serializable]
    public class Sv1Table3Line
    {
        public Sv1Table3Line(string lineNumber, string name)
        {
            LineNumber = lineNumber;
            Name = name;
        }

        public Sv1Table3Line(string lineNumber, string name, Sv1Table3LineType lineType)
            : this(lineNumber, name)
        {
            LineType = lineType;
        }

        public string LineNumber { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Null for ordinary lines.
        /// </summary>
        public Sv1Table3LineType? LineType { get; set; }
        public int InternalClasses { get; set; }
        public int InternalStudents { get; set; }
        public int ClassesByCorrespondence { get; set; }
        public int StudentsByCorrespondenceNum { get; set; }
        public int ExternStudentsNum { get; set; }
        public int IndividualStudents { get; set; }
        public int SecondYearStudents { get; set; }
        public int TotalStudentsNum { get; set; }

        /// <summary>
        /// Returns a new line: number, name and type are taken from the left operand and every
        /// counter is the sum of both.
        /// </summary>
        public static Sv1Table3Line operator +(Sv1Table3Line a, Sv1Table3Line b)
        {
            var result = new Sv1Table3Line(a.LineNumber, a.Name) { LineType = a.LineType };
            result.Add(a);
            result.Add(b);
            return result;
        }

        protected void Add(Sv1Table3Line line)
        {
            InternalClasses += line.InternalClasses;
            InternalStudents += line.InternalStudents;
            ClassesByCorrespondence += line.ClassesByCorrespondence;
            StudentsByCorrespondenceNum += line.StudentsByCorrespondenceNum;
            ExternStudentsNum += line.ExternStudentsNum;
            IndividualStudents += line.IndividualStudents;
            SecondYearStudents += line.SecondYearStudents;
            TotalStudentsNum += line.TotalStudentsNum;
        }
    }
}
