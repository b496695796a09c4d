using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Элемент справочника перечисления без привязки к типу: значение и текст.
    /// Создаётся запросом "select new DtoEnumDict(d.Key, d.Text) from …Ex d".
    /// </summary>
    [Serializable]
    public class DtoEnumDict
    {
        public DtoEnumDict(object key, string text)
        {
            Key = key;
            Text = text;
        }

        /// <summary>
        /// Значение перечисления (тип зависит от справочника).
        /// </summary>
        public object Key { get; set; }

        public string Text { get; set; }
    }
}
