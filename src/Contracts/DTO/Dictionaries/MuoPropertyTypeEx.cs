using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Показатель паспорта МОУО с названием и папкой (справочник DX_MUO_PROPERTY_TYPE).
    /// </summary>
    [Serializable]
    public class MuoPropertyTypeEx : DtoEnumDictionaryItem<MuoPropertyType>
    {
        /// <summary>
        /// Папка, в которой показатель выводится.
        /// </summary>
        public virtual MuoPropertyFolder ParentFolder { get; set; }
    }
}
