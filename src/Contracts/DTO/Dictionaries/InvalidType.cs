using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид инвалидности (справочник D_INVALID_TYPE).
    /// </summary>
    [Serializable]
    public class InvalidType : BaseDtoDictionaryItem
    {
    }
}
