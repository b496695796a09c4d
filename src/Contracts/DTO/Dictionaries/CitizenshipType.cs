using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Гражданство (справочник D_CITIZENSHIP_TYPE).
    /// </summary>
    [Serializable]
    public class CitizenshipType : BaseDtoDictionaryItem
    {
    }
}
