using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries.Kladr
{
    /// <summary>
    /// Элемент адресного классификатора КЛАДР: ключ, название и сокращение типа («г», «ул»...).
    /// </summary>
    [Serializable]
    public class Kladr : BaseDtoDictionaryItem
    {
        public virtual string Type { get; set; }
    }
}
