/*
 * Holds a postal address as separate string parts and renders it as one line. The parameterless
 * constructor leaves every part null, to be filled through the setters; the other constructor
 * takes all parts at once. ToString walks the parts in a fixed order and passes each one through
 * Add, which drops blank parts and joins a prefix to its value.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Почтовый адрес; любая часть может быть пустой.
    /// </summary>
    [Serializable]
    public class DtoAddress
    {
        public DtoAddress()
        {
        }

        /// <summary>
        /// Порядок параметров: индекс, далее от региона до квартиры, дополнительные сведения последними.
        /// </summary>
        public DtoAddress(string postIndex, string region, string district, string settlementType, string settlement,
                          string streetType, string street, string house, string building, string flat,
                          string additionalInfo)
        {
            PostIndex = postIndex;
            Region = region;
            District = district;
            SettlementType = settlementType;
            Settlement = settlement;
            StreetType = streetType;
            Street = street;
            House = house;
            Building = building;
            Flat = flat;
            AdditionalInfo = additionalInfo;
        }

        public string PostIndex { get; set; }
        public string Region { get; set; }
        public string District { get; set; }
        public string SettlementType { get; set; }
        public string Settlement { get; set; }
        public string StreetType { get; set; }
        public string Street { get; set; }
        public string House { get; set; }
        public string Building { get; set; }
        public string Flat { get; set; }
        public string AdditionalInfo { get; set; }

        /// <summary>
        /// Адрес одной строкой через запятую; пустые части пропускаются.
        /// </summary>
        public override string ToString()
        {
            // Example: PostIndex "185000", Street "Ленина" with no StreetType, House "5" and Flat
            // "" give "185000, Ленина, д. 5"; with nothing filled, the result is an empty string.
            var parts = new List<string>();
            Add(parts, null, PostIndex);
            Add(parts, null, Region);
            Add(parts, null, District);
            // The stored settlement and street types serve as prefixes, so SettlementType "г."
            // before Settlement "Кемь" renders as "г. Кемь".
            Add(parts, SettlementType, Settlement);
            Add(parts, StreetType, Street);
            Add(parts, "д.", House);
            Add(parts, "корп.", Building);
            Add(parts, "кв.", Flat);
            Add(parts, null, AdditionalInfo);
            return string.Join(", ", parts);
        }

        private static void Add(ICollection<string> parts, string prefix, string value)
        {
            // Null, empty and whitespace-only values are skipped, so no empty segment or doubled
            // comma appears.
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                return;
            parts.Add(string.IsNullOrEmpty(prefix) ? value.Trim() : prefix.Trim() + " " + value.Trim());
        }
    }
}
