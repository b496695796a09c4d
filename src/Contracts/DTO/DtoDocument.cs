using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Документ, удостоверяющий личность (ученика или сотрудника).
    /// </summary>
    [Serializable]
    public class DtoDocument
    {
        public DocumentType DocumentType { get; set; }
        public string Seria { get; set; }
        public string Number { get; set; }
        public DateTime? GivenDate { get; set; }
        public string GivenBy { get; set; }

        /// <summary>
        /// Название документа, когда тип - "другой документ".
        /// </summary>
        public string OtherDocumentName { get; set; }
    }
}
