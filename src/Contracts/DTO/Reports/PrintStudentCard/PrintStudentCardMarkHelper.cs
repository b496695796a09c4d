using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Оценка ученика за второе полугодие: учебный год, класс, отметка и предмет.
    /// </summary>
    [Serializable]
    public class PrintStudentCardMarkHelper
    {
        public PrintStudentCardMarkHelper(int yearNumber, ClassType classType, MarkValue mark, string subject)
        {
            YearNumber = yearNumber;
            ClassType = classType;
            Mark = mark;
            Subject = subject;
        }

        public int YearNumber { get; set; }
        public ClassType ClassType { get; set; }
        public MarkValue Mark { get; set; }
        public string Subject { get; set; }
    }
}
