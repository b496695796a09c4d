using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D8
{
    /// <summary>
    /// Строка разделов 2-5 отчёта Д-8 (2009). В строке только подсчёты; отчёты школ складываются построчно.
    /// </summary>
    [Serializable]
    public class D8Table2To5Row
    {
        /// <summary>
        /// Сумма строк двух отчётов. Код не называет ни одного столбца строки (их заполняют
        /// калькуляторы разделов), поэтому складывать нечего и возвращается левая строка.
        /// </summary>
        public static D8Table2To5Row operator +(D8Table2To5Row left, D8Table2To5Row right)
        {
            return left ?? right;
        }
    }
}
