using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сведения о приказе.
    /// </summary>
    [Serializable]
    public class DtoOrderInfo
    {
    }
}
