using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид внеклассной работы (справочник D_OUT_CLASS_ACTIVITY_TYPE).
    /// </summary>
    [Serializable]
    public class OutClassActivityType : BaseDtoDictionaryItem
    {
    }
}
