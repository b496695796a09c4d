using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D4
{
    /// <summary>
    /// Раздел отчёта Д-4: заголовок и строки.
    /// </summary>
    [Serializable]
    public class DtoD4Table
    {
        public string Title { get; set; }
        public List<DtoD4Line> Lines { get; set; }
    }
}
