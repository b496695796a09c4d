using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Ege
{
    /// <summary>
    /// Число учеников учреждения, сдающих каждый предмет.
    /// </summary>
    [Serializable]
    public class DtoEgeReportOu
    {
        public string Name { get; set; }
        /// <summary>
        /// One count per subject, in the order of DtoEgeReport.Subjects.
        /// </summary>
        public List<int> Counts { get; set; }
    }
}
