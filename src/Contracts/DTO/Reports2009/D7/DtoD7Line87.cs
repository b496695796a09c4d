using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D7
{
    /// <summary>
    /// Строка 87 отчёта Д-7: учреждения, где нерусские языки изучаются факультативно или в кружках.
    /// </summary>
    [Serializable]
    public class DtoD7Line87 : DtoD7BasicLine
    {
        public DtoD7Line87()
        {
        }

        public DtoD7Line87(int lineNumber, string name)
            : base(lineNumber, name)
        {
        }
    }
}
