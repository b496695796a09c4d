/*
 * An employee's military registration record: category, rank, profile, VUSCode, health category,
 * Voenkomat, registration marks and attitude to service, linked to a Worker. It maps field for
 * field to DtoMilitaryRegistration and back, and ToString builds a short summary from three of the
 * fields.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{
    [RussianNames("Воинский учет", "")]
    public class MilitaryRegistration : VersionedStuderObject
    {
        [RussianNames("категория запаса", "")]
        public virtual string Category { get; set; }

        [RussianNames("воинское звание", "")]
        public virtual string Rank { get; set; }

        [RussianNames("состав(профиль)", "")]
        public virtual string Profile { get; set; }

        [RussianNames("ВУС (код)", "")]
        public virtual string VUSCode { get; set; }

        [RussianNames("Категория годности", "")]
        public virtual string HealthCategory { get; set; }

        [RussianNames("Военкомат по месту жительства", "")]
        public virtual string Voenkomat { get; set; }

        /// <summary>
        /// Registered and Unregistered are free text rather than flags, and both are copied as
        /// strings.
        /// </summary>
        [RussianNames("Состоит на воинском учете", "")]
        public virtual string Registered { get; set; }

        [RussianNames("Отношение к воинской службе", "")]
        public virtual AttitudeToMilitary AttitudeToMilitary { get; set; }

        [RussianNames("отметка о снятии с учеты", "")]
        public virtual string Unregistered { get; set; }

        [RussianNames("Сотрудник")]
        public virtual Worker Worker { get; set; }

        public override string ToString()
        {
            // Uses Voenkomat, HealthCategory and Rank, in that order; string.Format writes unset
            // values as empty text.
            return string.Format("{0}, {1}, {2}", Voenkomat, HealthCategory, Rank);
        }

        public virtual DtoMilitaryRegistration ToDtoMilitaryRegistration()
        {
            // Id and Worker are not put on the DTO. The only field whose name changes is VUSCode,
            // which maps to VusCode.
            return new DtoMilitaryRegistration()
                       {
                           AttitudeToMilitary = AttitudeToMilitary,
                           Category = Category,
                           HealthCategory = HealthCategory,
                           Profile = Profile,
                           Rank = Rank,
                           Registered = Registered,
                           Unregistered = Unregistered,
                           Voenkomat = Voenkomat,
                           VusCode = VUSCode
                       };
        }

        public virtual void UpdateFromDto(DtoMilitaryRegistration dto)
        {
            // All nine data fields are overwritten, nulls included, while Id and Worker stay as
            // they are.
            AttitudeToMilitary = dto.AttitudeToMilitary;
            Category = dto.Category;
            HealthCategory = dto.HealthCategory;
            Profile = dto.Profile;
            Rank = dto.Rank;
            Registered = dto.Registered;
            Unregistered = dto.Unregistered;
            Voenkomat = dto.Voenkomat;
            VUSCode = dto.VusCode;
        }
    }
}
