using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Кем родитель приходится ученику, с названием (справочник DX_PARENT_TYPE).
    /// </summary>
    [Serializable]
    public class ParentTypeEx : DtoEnumDictionaryItem<ParentType>
    {
    }
}
