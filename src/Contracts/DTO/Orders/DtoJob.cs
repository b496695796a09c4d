using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Должность.
    /// </summary>
    [Serializable]
    public class DtoJob
    {
    }
}
