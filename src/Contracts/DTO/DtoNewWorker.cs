using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Анкета нового работника: человек, удостоверение личности и основные сведения.
    /// </summary>
    [Serializable]
    public class DtoNewWorker
    {
        public string Family { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public Sex? Sex { get; set; }
        public DateTime? Birthdate { get; set; }
        public string Birthplace { get; set; }
        public CitizenshipType Citizenship { get; set; }
        public EducationType? EducationType { get; set; }
        public MaritalStatusType MaritalStatusType { get; set; }

        /// <summary>
        /// Табельный номер.
        /// </summary>
        public string RegistryNumber { get; set; }

        /// <summary>
        /// Молодой специалист.
        /// </summary>
        public bool YoungWorker { get; set; }

        public DocumentType? DocumentType { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentGivenDate { get; set; }
        public string DocumentGivenBy { get; set; }
    }
}
