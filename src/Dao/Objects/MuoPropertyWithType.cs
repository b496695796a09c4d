/*
 * Pairs a MuoProperty, which may be null, with its type so a DTO can be built for every type. A
 * null property gives a DTO with id -1, a null third argument and the given passport id.
 */
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Objects
{
    public class MuoPropertyWithType
    {
        public MuoProperty Property { get; private set; }
        public MuoPropertyTypeEx PropertyType { get; private set;}

        public MuoPropertyWithType(MuoProperty property, MuoPropertyTypeEx propertyType)
        {
            Property = property;
            PropertyType = propertyType;
        }

        public DtoMuoProperty ToDto(long muoPassportId)
        {
            return Property != null ? Property.ToDto(PropertyType) : new DtoMuoProperty(-1, PropertyType, null, muoPassportId);
        }
    }
}
