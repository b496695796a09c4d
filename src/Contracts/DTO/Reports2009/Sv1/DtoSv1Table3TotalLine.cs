using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Итоговая строка таблицы 3 отчёта СВ-1: сумма других строк.
    /// </summary>
    [Serializable]
    public class DtoSv1Table3TotalLine : DtoSv1Table3Line
    {
        public DtoSv1Table3TotalLine()
        {
        }

        public DtoSv1Table3TotalLine(string lineNumber, string name)
            : base(lineNumber, name)
        {
        }

        /// <summary>
        /// Adds the counts of line to this line; number, name and line type stay.
        /// </summary>
        public void AddLine(DtoSv1Table3Line line)
        {
            InternalClasses += line.InternalClasses;
            InternalStudents += line.InternalStudents;
            ClassesByCorrespondence += line.ClassesByCorrespondence;
            StudentsByCorrespondenceNum += line.StudentsByCorrespondenceNum;
            SecondYearStudents += line.SecondYearStudents;
            ExternStudentsNum += line.ExternStudentsNum;
            IndividualStudents += line.IndividualStudents;
            TotalStudentsNum += line.TotalStudentsNum;
        }
    }
}
