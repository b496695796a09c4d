using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudersPad
{
    /// <summary>
    ///     Анкета нового ученика: ФИО, рождение, документ, гражданство, язык и параллель.
    /// </summary>
    [Serializable]
    public class DtoNewStudent
    {
        public string Family { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public Sex? Sex { get; set; }
        public DateTime? Birthdate { get; set; }
        public string Birthplace { get; set; }
        public DocumentType? DocumentType { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentGivenDate { get; set; }
        public string DocumentGivenBy { get; set; }
        public CitizenshipType Citizenship { get; set; }
        public LanguageType LanguageType { get; set; }
        /// <summary>
        ///     Номер личного дела
        /// </summary>
        public string LkNumber { get; set; }
        public ClassType? ClassType { get; set; }
    }
}
