using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Ученик в приказе, на дату приказа.
    /// </summary>
    [Serializable]
    public class DtoOrderStudent
    {
    }
}
