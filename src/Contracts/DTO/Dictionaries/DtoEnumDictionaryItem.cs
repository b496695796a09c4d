using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Элемент справочника перечисления (классы …Ex): значение перечисления и его текст.
    /// </summary>
    [Serializable]
    public class DtoEnumDictionaryItem<TEnum> : BaseDtoDictionaryItem
    {
        public virtual TEnum Key { get; set; }
    }
}
