using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Тип приказа с названием (справочник DX_ORDER_TYPE).
    /// </summary>
    [Serializable]
    public class OrderTypeEx : DtoEnumDictionaryItem<OrderType>
    {
    }
}
