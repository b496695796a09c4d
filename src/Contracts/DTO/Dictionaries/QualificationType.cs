using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Квалификационная категория работника (справочник D_QUALIFICATION_TYPE), например «Высшая», «Первая», «Вторая».
    /// </summary>
    [Serializable]
    public class QualificationType : BaseDtoDictionaryItem
    {
    }
}
