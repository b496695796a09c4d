using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    /// Основание аттестации, компонент.
    /// </summary>
    [Serializable]
    public class AttestationReason
    {
    }
}
