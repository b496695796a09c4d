using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Характеристика учреждения для отчёта ОШ-1 (OuProperty): папка, вид и тип данных
    /// характеристики, значение и наименование. Id - идентификатор характеристики.
    /// </summary>
    [Serializable]
    public class Osh1_2009_DtoOuProperty : DtoIdentified
    {
        public Osh1_2009_DtoOuProperty()
        {
        }

        public Osh1_2009_DtoOuProperty(OuPropertyFolder folder, OuPropertyTypeEx propertyType,
                                       OuPropertyTypeDataType dataType, long id, string data, string text)
            : base(id)
        {
            Folder = folder;
            PropertyType = propertyType;
            DataType = dataType;
            Data = data;
            Text = text;
        }

        public OuPropertyFolder Folder { get; set; }
        public OuPropertyTypeEx PropertyType { get; set; }
        public OuPropertyTypeDataType DataType { get; set; }
        public string Data { get; set; }
        public string Text { get; set; }
    }
}
