using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Обеспеченность кабинетов ОУ по предмету.
    /// </summary>
    [Serializable]
    public class DtoCabinetSecurity : DtoIdentified
    {
        public long OuId { get; set; }
        public CabinetSecuritySubject CabinetSecuritySubject { get; set; }
        public int CabinetQuantity { get; set; }
        public int SpecCabinetQuantity { get; set; }
        public int PrintedEquipment { get; set; }
        public int DemonstrationEquipment { get; set; }
        public int LaborEquipment { get; set; }
        public int CorEquipment { get; set; }

        /// <summary>
        /// Потребность в обеспечении.
        /// </summary>
        public string NeedEquipment { get; set; }
    }
}
