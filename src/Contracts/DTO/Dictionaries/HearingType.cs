using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Слух (справочник D_HEARING_TYPE).
    /// </summary>
    [Serializable]
    public class HearingType : BaseDtoDictionaryItem
    {
    }
}
