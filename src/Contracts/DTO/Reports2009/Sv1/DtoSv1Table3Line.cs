using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 3 отчёта СВ-1 (вечерние классы): классы и обучающиеся очно и заочно,
    /// второгодники, экстерны, индивидуально обучающиеся.
    /// </summary>
    [Serializable]
    public class DtoSv1Table3Line
    {
        public DtoSv1Table3Line()
        {
        }

        public DtoSv1Table3Line(string lineNumber, string name)
            : this(lineNumber, name, DtoSv1Table3LineType.Common)
        {
        }

        public DtoSv1Table3Line(string lineNumber, string name, DtoSv1Table3LineType lineType)
        {
            LineNumber = lineNumber;
            Name = name;
            LineType = lineType;
        }

        /// <summary>
        /// Two-digit line code ("01".."08").
        /// </summary>
        public string LineNumber { get; set; }

        public string Name { get; set; }
        public DtoSv1Table3LineType LineType { get; set; }

        public int InternalClasses { get; set; }
        public int InternalStudents { get; set; }
        public int ClassesByCorrespondence { get; set; }
        public int StudentsByCorrespondenceNum { get; set; }
        public int SecondYearStudents { get; set; }
        public int ExternStudentsNum { get; set; }
        public int IndividualStudents { get; set; }

        /// <summary>
        /// Экстерны, очники и заочники вместе.
        /// </summary>
        public int TotalStudentsNum { get; set; }
    }
}
