using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Уровень образования с названием (справочник DX_EDUCATION_TYPE).
    /// </summary>
    [Serializable]
    public class EducationTypeEx : DtoEnumDictionaryItem<EducationType>
    {
    }
}
