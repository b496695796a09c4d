using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Пол с названием.
    /// </summary>
    [Serializable]
    public class SexEx : DtoEnumDictionaryItem<Sex>
    {
    }
}
