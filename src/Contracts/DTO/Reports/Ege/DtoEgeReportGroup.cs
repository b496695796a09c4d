using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Ege
{
    /// <summary>
    /// Группа списка экзамена: все ученики или ученики одного предмета.
    /// </summary>
    [Serializable]
    public class DtoEgeReportGroup
    {
        /// <summary>
        /// Empty when the list is not grouped by subjects.
        /// </summary>
        public string Subject { get; set; }
        public List<DtoEgeReportStudent> Students { get; set; }
        public string Total { get; set; }
    }
}
