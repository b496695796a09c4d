/*
 * Holds one report-card row for a subject, with every period value already turned into text. Any
 * column the filler leaves unset stays null.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     Строка табеля ученика: предмет и отметки (или числа) по периодам, текстом.
    /// </summary>
    [Serializable]
    public class StudentTabelLine
    {
        public string Number { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Quarters, trimesters and semesters each have their own columns, so a row can fill one
        /// period system and leave the rest null.
        /// </summary>
        public string FirstQuarter { get; set; }
        public string SecondQuarter { get; set; }
        public string ThirdQuarter { get; set; }
        public string FourthQuarter { get; set; }
        public string FirstTrimestr { get; set; }
        public string SecondTrimestr { get; set; }
        public string ThirdTrimestr { get; set; }
        public string FirstSemestr { get; set; }
        public string SecondSemestr { get; set; }
        public string Year { get; set; }
        public string Exam { get; set; }
        /// <summary>
        /// Ege has its own column, apart from Exam and Final.
        /// </summary>
        public string Ege { get; set; }
        public string Final { get; set; }
    }
}
