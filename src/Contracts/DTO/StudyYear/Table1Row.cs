using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyYear
{
    /// <summary>
    ///     Строка раздела 1 отчёта Д-8. В строке только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class Table1Row
    {
        /// <summary>
        ///     Сумма строк двух отчётов. Код не называет ни одного столбца строки (их заполняют
        ///     калькуляторы раздела), поэтому складывать нечего и возвращается левая строка.
        /// </summary>
        public static Table1Row operator +(Table1Row left, Table1Row right)
        {
            return left ?? right;
        }
    }
}
