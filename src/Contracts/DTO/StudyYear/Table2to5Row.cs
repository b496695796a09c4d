using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyYear
{
    /// <summary>
    ///     Строка разделов 2-5 отчёта Д-8: классы и обучающиеся одного профиля обучения. В строке
    ///     только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class Table2to5Row
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int ClassesCount { get; set; }
        public int StudentsCount { get; set; }

        /// <summary>
        ///     Сумма строк двух отчётов: текст и номер строки берутся из левой, подсчёты складываются.
        /// </summary>
        public static Table2to5Row operator +(Table2to5Row left, Table2to5Row right)
        {
            return new Table2to5Row
                       {
                           Text = left.Text,
                           RowNum = left.RowNum,
                           ClassesCount = left.ClassesCount + right.ClassesCount,
                           StudentsCount = left.StudentsCount + right.StudentsCount
                       };
        }
    }
}
