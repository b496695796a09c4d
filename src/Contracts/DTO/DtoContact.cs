/*
 * Carries one contact of a pupil or worker, with its Id going to the DtoIdentified base; the full
 * constructor is the only way to create it.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Контакт (телефон, e-mail и т.п.) ученика или сотрудника.
    /// </summary>
    [Serializable]
    public class DtoContact : DtoIdentified
    {
        public DtoContact(long id, string contactResource, string description, ContactType contactType,
                          ContactLocationType contactLocationType)
            : base(id)
        {
            ContactResource = contactResource;
            Description = description;
            ContactType = contactType;
            ContactLocationType = contactLocationType;
        }

        public string ContactResource { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both enum properties are non-nullable, so a contact always carries some ContactType and
        /// ContactLocationType value.
        /// </summary>
        public ContactType ContactType { get; set; }
        public ContactLocationType ContactLocationType { get; set; }
    }
}
