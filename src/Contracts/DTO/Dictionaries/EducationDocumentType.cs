using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип документа о послевузовском образовании или повышении квалификации (справочник D_EDUCATION_DOCUMENT_TYPE).
    /// </summary>
    [Serializable]
    public class EducationDocumentType : BaseDtoDictionaryItem
    {
    }
}
