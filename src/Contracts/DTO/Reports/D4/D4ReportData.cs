using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D4
{
    /// <summary>
    /// Данные отчета Д-4 (здания, помещения и оборудование школ).
    /// </summary>
    [Serializable]
    public class D4ReportData : DtoReport
    {
        public string StudyYear { get; set; }
        /// <summary>
        /// Not set when no school is left after the filter.
        /// </summary>
        public List<D4Line> Table { get; set; }
    }
}
