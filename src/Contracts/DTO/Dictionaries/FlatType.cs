using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип жилья, предоставляемого по вакансии (справочник D_FLAT_TYPE).
    /// </summary>
    [Serializable]
    public class FlatType : BaseDtoDictionaryItem
    {
    }
}
