using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    /// Документ аттестации (и документ социальной льготы), компонент.
    /// </summary>
    [Serializable]
    public class AttestationDocument
    {
    }
}
