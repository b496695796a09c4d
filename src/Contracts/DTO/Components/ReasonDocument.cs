using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Документ-основание (например, протокол), компонент приказа.
    /// </summary>
    [Serializable]
    public class ReasonDocument
    {
    }
}
