using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyYear
{
    /// <summary>
    ///     Строка разделов 2-5 отчёта Д-8. В строке только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class Table2to5Row
    {
        /// <summary>
        ///     Сумма строк двух отчётов. Код не называет ни одного столбца строки (их заполняют
        ///     калькуляторы раздела), поэтому складывать нечего и возвращается левая строка.
        /// </summary>
        public static Table2to5Row operator +(Table2to5Row left, Table2to5Row right)
        {
            return left ?? right;
        }
    }
}
