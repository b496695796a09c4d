using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Значение показателя паспорта ОУ вместе с описанием показателя.
    /// </summary>
    [Serializable]
    public class DtoOuProperty
    {
        /// <summary>
        /// Id записи значения.
        /// </summary>
        public long PropertyId { get; set; }

        public long OuId { get; set; }
        public OuPropertyTypeEx OuPropertyType { get; set; }
        public OuPropertyFolder Folder { get; set; }

        /// <summary>
        /// Тип значения показателя.
        /// </summary>
        public OuPropertyTypeDataType DbType { get; set; }

        public string Data { get; set; }
    }
}
