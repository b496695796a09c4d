using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Таблица 6 отчета СВ-1.
    /// </summary>
    [Serializable]
    public class Sv1Table6Data
    {
        public int ReportYear { get; set; }
        public int Women { get; set; }
        public List<Sv1Table6Line> Lines { get; set; }
    }
}
