using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     МУО.
    /// </summary>
    [Serializable]
    public class DtoMuo
    {
    }
}
