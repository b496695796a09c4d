using System;
using System.Collections.Generic;
using Contracts.DTO.Reports.Sv1;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Xsd
{
    /// <summary>
    /// Таблица 1 отчета СВ-1.
    /// </summary>
    [Serializable]
    public class SV1Table1Data
    {
        /// <summary>
        /// Lines 01-15.
        /// </summary>
        public List<Sv1Table1Line> Part1 { get; set; }
        /// <summary>
        /// Lines 16 and 17, then the total line 18.
        /// </summary>
        public List<Sv1Table1Line> Part2 { get; set; }
        public int TeachersForYouth { get; set; }
    }
}
