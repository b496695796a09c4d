/*
 * A string value of a given MuoPropertyType, attached to a MuoPassport for a StudyYear, which can
 * be turned into a DtoMuoProperty.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;


namespace DB.Objects
{
    [RussianNamesAttribute("Характеристика МУО", "характеристика МУО")]
    public class MuoProperty : StuderObject
    {
        [RussianNamesAttribute("данные", "")]
        public virtual string Data { get; set; }

        [RussianNamesAttribute("Тип", "")]
        public virtual MuoPropertyType MuoPropertyType { get; set; }

        [RussianNamesAttribute("Учебный год")]
        public virtual StudyYear StudyYear { get; set; }

        [RussianNamesAttribute("Паспорт МУО")]
        public virtual MuoPassport MuoPassport { get;  set; }

        public MuoProperty() { }

        /// <summary>
        /// Leaves StudyYear and Data unset.
        /// </summary>
        public MuoProperty(MuoPassport muo, MuoPropertyType muoPropertyType)
        {
            this.MuoPassport = muo;
            this.MuoPropertyType = muoPropertyType;
        }

        /// <summary>
        /// Uses the passed propertyType instead of the stored MuoPropertyType, and reads
        /// MuoPassport.Id, so MuoPassport must not be null.
        /// </summary>
        public virtual DtoMuoProperty ToDto(MuoPropertyTypeEx propertyType)
        {
            return new DtoMuoProperty(Id, propertyType, Data, MuoPassport.Id);
        }
    }
}
