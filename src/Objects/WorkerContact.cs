/*
 * One contact of a worker: a resource string with a description, a contact type and a location
 * type, convertible to and from DtoContact.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Контакт сотрудника", "")]
    public class WorkerContact : VersionedStuderObject
    {
        [RussianNames("Контакт")] public virtual string ContactResource { get; set; }
        [RussianNames("Описание")] public virtual string Description { get; set; }
        [RussianNames("Тип контакта")] public virtual ContactType ContactType { get; set; }
        [RussianNames("Тип места контакта")] public virtual ContactLocationType ContactLocation { get; set; }

        public virtual DtoContact ToDtoContact()
        {
            return new DtoContact(Id, ContactResource, Description, ContactType, ContactLocation);
        }

        /// <summary>
        /// Copies the resource, description and location. ContactType keeps its current value.
        /// </summary>
        public virtual void UpdateFromDto(DtoContact dto)
        {
            ContactResource = dto.ContactResource;
            Description = dto.Description;
            ContactLocation = dto.ContactLocationType;
        }
    }
}
