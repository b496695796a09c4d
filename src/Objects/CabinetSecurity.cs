/*
 * Holds one school's cabinet provision for a subject type: counts of ordinary and specialised
 * cabinets, equipment levels in percent and a free-text need, versioned through
 * VersionedStuderObject. ToDto flattens the record into DtoCabinetSecurity, replacing the Ou
 * reference by its Id. UpdateFromDto copies the same value fields back in the other direction, but
 * not the school.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Обеспеченность кабинета")]
    public class CabinetSecurity : VersionedStuderObject
    {
        /// <summary>
        /// Owning school; ToDto reads Ou.Id directly, so Ou must be set before conversion or a
        /// NullReferenceException follows.
        /// </summary>
        [RussianNames("ОУ")]
        public virtual Ou Ou { get; set; }

        /// <summary>
        /// [Уникальный атрибут] Учебный предмет. Заменили на тип предмета
        /// </summary>
        [RussianNames("Учебный предмет")]
        public virtual CabinetSecuritySubject CabinetSecuritySubject { get; set; }

        /// <summary>
        /// Количество кабинетов
        /// </summary>
        [RussianNames("Количество кабинетов")]
        public virtual Int32 CabinetQuantity { get; set; }

        /// <summary>
        /// Количество специализированных кабинетов
        /// </summary>
        [RussianNames("Количество специализированных кабинетов")]
        public virtual Int32 SpecCabinetQuantity { get; set; }

        /// <summary>
        /// Оснащенность печатными пособиями (%)
        /// </summary>
        [RussianNames("Оснащенность печатными пособиями")]
        public virtual Int32 PrintEquipment { get; set; }

        /// <summary>
        /// Оснащенность демонстрационным оборудованием (%)
        /// </summary>
        [RussianNames("Оснащенность демонстрационным оборудованием")]
        public virtual Int32 DemonstrationEquipment { get; set; }


        /// <summary>
        /// Оснащенность лабораторным оборудованием (%)
        /// </summary>
        [RussianNames("Оснащенность лабораторным оборудованием")]
        public virtual Int32 LaborEquipment { get; set; }

        /// <summary>
        /// Оснащенность ЦОР (%)
        /// </summary>
        [RussianNames("Оснащенность ЦОР")]
        public virtual Int32 CorEquipment { get; set; }

        /// <summary>
        /// Потребность в обеспечении
        /// </summary>
        [RussianNames("Потребность в обеспечении")]
        public virtual string NeedEquipment { get; set; }

        /// <summary>
        /// Builds a new DTO from the current values; Version is not carried over.
        /// </summary>
        public virtual DtoCabinetSecurity ToDto()
        {
            // The entity's PrintEquipment goes to the DTO's differently named PrintedEquipment;
            // all percentages pass through as plain integers with no range check.
            return new DtoCabinetSecurity
                       {
                           Id = Id,
                           OuId = Ou.Id,
                           CabinetQuantity = CabinetQuantity,
                           CabinetSecuritySubject = CabinetSecuritySubject,
                           CorEquipment = CorEquipment,
                           DemonstrationEquipment = DemonstrationEquipment,
                           LaborEquipment = LaborEquipment,
                           NeedEquipment = NeedEquipment,
                           SpecCabinetQuantity = SpecCabinetQuantity,
                           PrintedEquipment = PrintEquipment
                       };
        }

        /// <summary>
        /// Overwrites Id and every value field from the DTO but leaves Ou and Version untouched, so
        /// a school given in dto.OuId is not applied here and has to be assigned by the caller.
        /// </summary>
        public virtual void UpdateFromDto(DtoCabinetSecurity dto)
        {
            Id = dto.Id;
            CabinetQuantity = dto.CabinetQuantity; 
            CabinetSecuritySubject = dto.CabinetSecuritySubject;
            CorEquipment = dto.CorEquipment;
            DemonstrationEquipment = dto.DemonstrationEquipment;
            LaborEquipment = dto.LaborEquipment;
            NeedEquipment = dto.NeedEquipment;
            // Reads the DTO's PrintedEquipment, mirroring the renaming in ToDto.
            PrintEquipment = dto.PrintedEquipment;
            SpecCabinetQuantity = dto.SpecCabinetQuantity;
        }
    }
}
