using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Осанка (справочник D_BEARING_TYPE).
    /// </summary>
    [Serializable]
    public class BearingType : BaseDtoDictionaryItem
    {
    }
}
