using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Components
{
    /// <summary>
    ///     Документ-основание социальной льготы, компонент.
    /// </summary>
    [Serializable]
    public class SocialPrivilegeDocument
    {
    }
}
