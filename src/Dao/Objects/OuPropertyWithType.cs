/*
 * Pairs an OuProperty with its OuPropertyTypeEx, both set in the constructor; the property can be
 * replaced later, while the type stays fixed for the object's life.
 */
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Objects
{
    public class OuPropertyWithType
    {
        private OuProperty property;
        private OuPropertyTypeEx propertyType;

        public OuPropertyWithType(OuProperty property, OuPropertyTypeEx propertyType)
        {
            this.property = property;
            this.propertyType = propertyType;
        }

        public OuProperty Property
        {
            get { return property; }
            set { property = value; }
        }

        public OuPropertyTypeEx PropertyType
        {
            get { return propertyType; }
        }
    }
}
