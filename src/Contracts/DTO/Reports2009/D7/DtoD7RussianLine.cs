using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Строка отчёта Д-7 по учреждениям с русским языком обучения (строки 84-86 и язык с кодом 53).
    /// </summary>
    [Serializable]
    public class DtoD7RussianLine : DtoD7BasicLine
    {
        public DtoD7RussianLine()
        {
        }

        public DtoD7RussianLine(int lineNumber, string name)
            : base(lineNumber, name)
        {
        }
    }
}
