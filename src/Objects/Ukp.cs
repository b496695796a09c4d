/*
 * Persistent branch of an Ou with its classes, address and contact details, converted to and from
 * DtoUkp. ToDto includes only the classes of one study plan. UpdateFromDto copies the scalar
 * fields and the address back, leaving Classes and Ou unchanged.
 */
using System.Linq;
using Contracts.Attributes;
using Contracts.DTO;
using System.Collections.Generic;

namespace DB.Objects
{
    [RussianNames("Филиал", "")]
    public class Ukp : VersionedStuderObject
    {
        [RussianNames("Классы", "")]
        public virtual IList<SchoolClass> Classes { get; set; }

        [RussianNames("Адрес", "")]
        public virtual Address Address { get; set; }

        [RussianNames("Телефон", "")]
        public virtual string Phone { get; set; }

        [RussianNames("Название", "")] 
        public virtual string Name { get; set; }

        [RussianNames("Краткое название", "")]
        public virtual string ShortName { get; set; }

        [RussianNames("УКП", "")]
        public virtual bool UKP { get; set; }

        [RussianNames("ОУ")]
        public virtual Ou Ou { get; set; }

        /// <summary>
        /// Classes must be non-null and every class must have a StudyPlan. For example, with
        /// studyPlanId 7, a class whose StudyPlan.Id is 8 is left out. A null Address yields a null
        /// DtoAddress.
        /// </summary>
        public virtual DtoUkp ToDto(long studyPlanId)
        {
            var result = new DtoUkp(Id, Name)
                             {
                                 IsUkp = UKP,
                                 ShortName = ShortName,
                                 Id = Id,
                                 Phone = Phone,
                                 Version = Version,
                                 DtoAddress = Address != null ? Address.ToDtoAddress() : null,
                                 Classes = Classes.Where(sc => sc.StudyPlan.Id == studyPlanId).Select(t => t.ToDtoSchoolClass()).ToList()
                             };
 
            return result;
        }

        public virtual void UpdateFromDto(DtoUkp dto)
        {
            UKP = dto.IsUkp;
            ShortName = dto.ShortName;
            // The name is read from the DTO's Text property.
            Name = dto.Text;
            Id = dto.Id;
            Version = dto.Version;
            Phone = dto.Phone;
            // A missing DTO address is replaced on the caller's own DTO object, and Address is
            // created when absent. After this call Address is never null, and in that case it is
            // updated from an empty DtoAddress.
            if (dto.DtoAddress == null)
            {
                dto.DtoAddress = new DtoAddress();
            }
            if (Address == null)
            {
                Address = new Address();
            }
            Address.UpdateFromDto(dto.DtoAddress);
        }
    }
}
