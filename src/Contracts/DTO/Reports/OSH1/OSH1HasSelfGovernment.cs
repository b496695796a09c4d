using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Сведения об органах самоуправления учреждения для отчета ОШ-1.
    /// </summary>
    [Serializable]
    public class OSH1HasSelfGovernment
    {
        /// <summary>
        /// "Да" or "Нет".
        /// </summary>
        public string TextSelfGovernment { get; set; }
        /// <summary>
        /// "Да" or "Нет".
        /// </summary>
        public string HasPopSovet { get; set; }
    }
}
