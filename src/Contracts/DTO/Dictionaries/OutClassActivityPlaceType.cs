using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Место проведения внеклассной работы (справочник D_OUT_CLASS_ACTIVITY_PLACE_TYP).
    /// </summary>
    [Serializable]
    public class OutClassActivityPlaceType : BaseDtoDictionaryItem
    {
    }
}
