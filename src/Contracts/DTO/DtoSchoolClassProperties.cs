using System;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.OuPassport;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Свойства нового класса (DtoNewSchoolClass.Properties).
    /// </summary>
    [Serializable]
    public class DtoSchoolClassProperties
    {
        public ClassMasterType ClassMasterType { get; set; }
        public CorrectionClassType? CorrectionClassType { get; set; }
        public EducationFormType EducationFormType { get; set; }

        /// <summary>
        /// Компенсирующий класс.
        /// </summary>
        public bool IsCompensatoryClass { get; set; }

        public LanguageType Language { get; set; }
        public SmenaType SmenaType { get; set; }
    }
}
