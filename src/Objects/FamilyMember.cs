/*
 * A relative of an employee, with kinship type, birth year and full name, linked to the owning
 * Worker. Only the three personal fields travel to and from DtoFamilyMember.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{
    /// <summary>
    ///   
    ///  Член семьи работника
    ///            </summary>
    [RussianNames("Член семьи работника", "Член семьи работника")]
    public class FamilyMember : VersionedStuderObject
    {
        [RussianNames("Степень родства")]
        public virtual Contracts.DTO.Dictionaries.FamilyMemberType FamilyMemberType { get; set; }

        /// <summary>
        /// Only the year is stored, as a plain Int32 with no range check.
        /// </summary>
        [RussianNames("Год рождения")]
        public virtual Int32 BirthYear { get; set; }

        [RussianNames("ФИО")]
        public virtual Fio Fio { get; set; }

        [RussianNames("Сотрудник")]
        public virtual Worker Worker { get; set; }

        public virtual DtoFamilyMember ToDtoFamilyMember()
        {
            // Neither Id nor Worker is set on the DTO.
            var dto = new DtoFamilyMember
                          {
                              BirthYear = BirthYear,
                              FamilyMemberType = FamilyMemberType,
                              Fio = Fio
                          };
            return dto;
        }

        public virtual void UpdateFromDto(DtoFamilyMember dto)
        {
            // Worker and Id are left untouched; only the three personal fields change.
            BirthYear = dto.BirthYear;
            FamilyMemberType = dto.FamilyMemberType;
            Fio = dto.Fio;
        }
    }
}
