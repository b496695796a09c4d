using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D8
{
    /// <summary>
    /// Строка раздела 1 отчёта Д-8 (2009): учреждения, классы и обучающиеся 10-11 (12) классов. В
    /// строке только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class D8Table1Row
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int OuCount { get; set; }
        public int ClassesCount { get; set; }
        public int StudentsCount { get; set; }

        /// <summary>
        /// Сумма строк двух отчётов: текст и номер строки берутся из левой, подсчёты складываются.
        /// </summary>
        public static D8Table1Row operator +(D8Table1Row left, D8Table1Row right)
        {
            return new D8Table1Row
                       {
                           Text = left.Text,
                           RowNum = left.RowNum,
                           OuCount = left.OuCount + right.OuCount,
                           ClassesCount = left.ClassesCount + right.ClassesCount,
                           StudentsCount = left.StudentsCount + right.StudentsCount
                       };
        }
    }
}
