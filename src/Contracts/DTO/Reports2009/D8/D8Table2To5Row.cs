using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D8
{
    /// <summary>
    /// Строка разделов 2-5 отчёта Д-8 (2009): классы и обучающиеся одного профиля обучения. В строке
    /// только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class D8Table2To5Row
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int ClassesCount { get; set; }
        public int StudentsCount { get; set; }

        /// <summary>
        /// Сумма строк двух отчётов: текст и номер строки берутся из левой, подсчёты складываются.
        /// </summary>
        public static D8Table2To5Row operator +(D8Table2To5Row left, D8Table2To5Row right)
        {
            return new D8Table2To5Row
                       {
                           Text = left.Text,
                           RowNum = left.RowNum,
                           ClassesCount = left.ClassesCount + right.ClassesCount,
                           StudentsCount = left.StudentsCount + right.StudentsCount
                       };
        }
    }
}
