using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Видимость роли.
    /// </summary>
    [Serializable]
    public class RoleVisibility : BaseDtoDictionaryItem
    {
    }
}
