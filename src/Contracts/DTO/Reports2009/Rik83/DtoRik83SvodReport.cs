using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Сводный отчёт РИК-83: разделы по городским и сельским учреждениям.
    /// </summary>
    [Serializable]
    public class DtoRik83SvodReport : DtoReport
    {
        /// <summary>
        /// Null in an empty report (no schools).
        /// </summary>
        public List<DtoRik83SvodElement> Data { get; set; }
    }
}
