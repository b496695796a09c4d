using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Элемент справочника: ключ, текст и внутренний код, по которому справочник сортируется.
    /// Приводится к строке своим текстом.
    /// </summary>
    [Serializable]
    public class BaseDtoDictionaryItem : IHasId
    {
        public virtual long Id { get; set; }

        public virtual string Text { get; set; }

        public virtual long InnerId { get; set; }

        public override string ToString()
        {
            return Text;
        }

        public static implicit operator string(BaseDtoDictionaryItem item)
        {
            return item == null ? null : item.Text;
        }
    }
}
