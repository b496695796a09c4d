using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Воспитанник детского сада: анкета нового воспитанника и строка списка группы.
    /// </summary>
    [Serializable]
    public class DtoNewKinder : DtoIdentified
    {
        public string Family { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public Sex? Sex { get; set; }
        public DateTime? Birthdate { get; set; }
        public string Birthplace { get; set; }
        public CitizenshipType Citizenship { get; set; }
        public LanguageType LanguageType { get; set; }
        public string LkNumber { get; set; }

        /// <summary>
        /// Группа детского сада.
        /// </summary>
        public string Group { get; set; }

        public DocumentType? DocumentType { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentGivenDate { get; set; }
        public string DocumentGivenBy { get; set; }
    }
}
