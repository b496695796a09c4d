using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип документа об образовании работника (справочник D_EDUCATION_DOC_TYPE).
    /// </summary>
    [Serializable]
    public class EducationDocType : BaseDtoDictionaryItem
    {
    }
}
