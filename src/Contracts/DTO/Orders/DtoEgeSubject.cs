using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Предмет ЕГЭ.
    /// </summary>
    [Serializable]
    public class DtoEgeSubject
    {
    }
}
