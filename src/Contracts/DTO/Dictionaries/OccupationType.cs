using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Профессия (справочник DS_OCCUPATION_TYPE).
    /// </summary>
    [Serializable]
    public class OccupationType : BaseDtoDictionaryItem
    {
    }
}
