using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Показатель паспорта ОУ с названием, папкой и типом значения (справочник DX_OU_PROPERTY_TYPE).
    /// </summary>
    [Serializable]
    public class OuPropertyTypeEx : DtoEnumDictionaryItem<OuPropertyType>
    {
        /// <summary>
        /// Папка, в которой показатель выводится.
        /// </summary>
        public virtual OuPropertyFolder Folder { get; set; }

        /// <summary>
        /// Порядок показателя внутри папки.
        /// </summary>
        public virtual int OrderBy { get; set; }

        /// <summary>
        /// Тип значения показателя.
        /// </summary>
        public virtual OuPropertyTypeDataType DataType { get; set; }
    }
}
