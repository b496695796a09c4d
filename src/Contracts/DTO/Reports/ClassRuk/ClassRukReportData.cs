using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassRuk
{
    /// <summary>
    /// Отчет по классному руководству в учреждении.
    /// </summary>
    [Serializable]
    public class ClassRukReportData
    {
        /// <summary>
        /// Short name of the person who signs the report; empty without a signer.
        /// </summary>
        public string Fio { get; set; }
        /// <summary>
        /// Job of the signer; empty without a signer.
        /// </summary>
        public string Job { get; set; }
        public string OuName { get; set; }
        public string Now { get; set; }
        public List<ClassRukInfo> InfoList { get; set; }
    }
}
