/*
 * Indexes enum-dictionary items by their Key, filled once in the constructor; lookups go by enum
 * value or its integer, and enumeration yields the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Справочник перечисления: элемент …Ex по значению перечисления; перебор даёт элементы.
    /// </summary>
    public class EnumDict<TEnum, TEx> : IEnumerable<TEx> where TEx : DtoEnumDictionaryItem<TEnum>
    {
        private readonly Dictionary<TEnum, TEx> items = new Dictionary<TEnum, TEx>();

        public EnumDict(IEnumerable<TEx> items)
        {
            // An item whose key equals an earlier one replaces it without throwing.
            foreach (var item in items)
                this.items[item.Key] = item;
        }

        public TEx this[TEnum key]
        {
            get { return items[key]; }
        }

        public TEx this[int key]
        {
            // The integer is converted to the enum first, so for JobType 1 finds PartTime; a
            // missing key throws KeyNotFoundException, as in the other indexer.
            get { return items[(TEnum) Enum.ToObject(typeof (TEnum), key)]; }
        }

        public bool ContainsKey(TEnum key)
        {
            return items.ContainsKey(key);
        }

        public IEnumerator<TEx> GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
