/*
 * Describes a non-commercial organization attached to an educational institution's passport: its
 * legal form, name, managing body, notes and director's name. ToDto copies Id and these five
 * fields into the contract DTO. UpdateFromDto copies the same five fields back. The OuPassport
 * link appears in neither mapping, so the owning passport is set only on the entity.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNamesAttribute("Некоммерческие организации", "")]
    public class OrganizationInOu : StuderObject
    {
        [RussianNames("Организационно-правовая форма")]
        public virtual JuridicalFormType JuridicalFormType { get; set; }
        [RussianNames("Название")]
        public virtual string OrganizationName { get; set; }
        [RussianNames("Орган управления")]
        public virtual string ControlOrgan { get; set; }
        [RussianNames("Примечание")]
        public virtual string Notes { get; set; }
        [RussianNames("Паспорт ОУ")]
        public virtual OuPassport OuPassport { get; set; }
        [RussianNames("ФИО руководителя")]
        public virtual Fio BossFio { get; set; }

        public virtual Contracts.DTO.DtoOrganizationInOu ToDto()
        {
            return new Contracts.DTO.DtoOrganizationInOu
            {
                Id = Id,
                BossFio = BossFio,
                ControlOrgan = ControlOrgan,
                Notes = Notes,
                OrganizationName = OrganizationName,
                JuridicalFormType = JuridicalFormType
            };
        }

        /// <summary>
        /// Id and OuPassport are left untouched, so the record keeps its identity and owner; the
        /// argument is dereferenced immediately and must not be null.
        /// </summary>
        public virtual void UpdateFromDto(Contracts.DTO.DtoOrganizationInOu dtoOrganizationInOu)
        {
            BossFio = dtoOrganizationInOu.BossFio;
            ControlOrgan = dtoOrganizationInOu.ControlOrgan;
            Notes = dtoOrganizationInOu.Notes;
            OrganizationName = dtoOrganizationInOu.OrganizationName;
            JuridicalFormType = dtoOrganizationInOu.JuridicalFormType;
        }
    }
}
