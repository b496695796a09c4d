using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Форма собственности ОУ (справочник D_PROPERTY_TYPE).
    /// </summary>
    [Serializable]
    public class PropertyType : BaseDtoDictionaryItem
    {
        /// <summary>
        /// Texts of the non-state forms of property. A PropertyType is looked up here through its
        /// conversion to string, so the entries must match the rows of the dictionary exactly.
        /// </summary>
        public static readonly IList<string> NonstateOus = new[] { "Негосударственная", "Частная" };
    }
}
