using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    /// Паспорт ОУ: коды по классификаторам и реквизиты.
    /// </summary>
    [Serializable]
    public class DtoCodes
    {
        public string OKATO { get; set; }
        public string OKOGU { get; set; }
        public string OKPO { get; set; }
        public string OKVED { get; set; }
        public string OKTMO { get; set; }
        public string OKOPF { get; set; }
        public string OKFS { get; set; }
        public string INN { get; set; }
        public string KPP { get; set; }
        public string OGRN { get; set; }
    }
}
