using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Строка 1 отчёта Д-7: итог по всем учреждениям (сумма строк 84-86).
    /// </summary>
    [Serializable]
    public class DtoD7Line1 : DtoD7BasicLine
    {
        public DtoD7Line1()
        {
        }

        public DtoD7Line1(int lineNumber, string name)
            : base(lineNumber, name)
        {
        }
    }
}
