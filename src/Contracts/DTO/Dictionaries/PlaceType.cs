using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип места (справочник, читаемый через IUpdateDao).
    /// </summary>
    [Serializable]
    public class PlaceType : BaseDtoDictionaryItem
    {
    }
}
