using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassRuk
{
    /// <summary>
    /// Строка отчета по классному руководству: классный руководитель, его классы и число
    /// учеников в них.
    /// </summary>
    [Serializable]
    public class ClassRukInfo
    {
        public string Fio { get; set; }
        public string RegNumber { get; set; }
        /// <summary>
        /// Class names, joined with ", " when rows of one teacher are merged.
        /// </summary>
        public string Classes { get; set; }
        public long QuantityOfStudent { get; set; }
    }
}
