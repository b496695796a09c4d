/*
 * Carries one institution property for the OSH-1 report: where it is filed, its type, the stored
 * data type, its id, the raw value and the display text.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Характеристика учреждения для отчета ОШ-1.
    /// </summary>
    [Serializable]
    public class Osh1DtoOuProperty
    {
        public Osh1DtoOuProperty()
        {
        }

        /// <summary>
        /// Sets all six properties in one call, in the order they are declared; the parameterless
        /// constructor instead leaves references null, enums at their zero value and PropertyId at
        /// 0.
        /// </summary>
        public Osh1DtoOuProperty(OuPropertyFolder folder, OuPropertyTypeEx ouPropertyType, OuPropertyTypeDataType dbType,
                                 long propertyId, string data, string text)
        {
            Folder = folder;
            OuPropertyType = ouPropertyType;
            DbType = dbType;
            PropertyId = propertyId;
            Data = data;
            Text = text;
        }

        public OuPropertyFolder Folder { get; set; }
        public OuPropertyTypeEx OuPropertyType { get; set; }
        public OuPropertyTypeDataType DbType { get; set; }
        public long PropertyId { get; set; }
        public string Data { get; set; }
        public string Text { get; set; }
    }
}
