using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Документ ОУ (лицензия, аккредитация и т.п.).
    /// </summary>
    [Serializable]
    public class DtoOuDocument : DtoIdentified
    {
        public OuDocumentType DocumentType { get; set; }
        public string Seria { get; set; }
        public string Number { get; set; }

        /// <summary>
        /// Орган, выдавший документ.
        /// </summary>
        public string WhoGaveIt { get; set; }

        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
