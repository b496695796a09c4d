/*
 * A student's developmental features, namely disability, health, development and behaviour types,
 * copied field by field to and from DtoDeviation.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudentCard;

namespace DB.Objects
{

    [RussianNames("Особенности развития", "")]
    public class Deviation : VersionedStuderObject
    {
        [RussianNames("Инвалидность")]
        public virtual InvalidType Invalid { get; set; }

        [RussianNames("Особенности здрорвья")]
        public virtual HealthDeviationType Health { get; set; }

        /// <summary>
        /// This is the only one of the four that is nullable, and a null passes through both
        /// mappings unchanged.
        /// </summary>
        [RussianNames("Отклонения в развитии")]
        public virtual DevelopmentDeviationType? Development { get;set; }

        [RussianNames("Отклонения в поведении")]
        public virtual BehaviorDeviationType Behavior { get; set; }

        public virtual DtoDeviation ToDtoDeviation() { 
            // Id is not passed, so the DTO carries only the four values. The arguments are
            // positional and must follow the order of the DtoDeviation constructor.
            return new DtoDeviation(Invalid, Health, Development, Behavior);
        }

        public virtual void UpdateFromDto(DtoDeviation dto)
        {
            Invalid = dto.InvalidType;
            Health = dto.HealthDeviationType;
            Development = dto.DevelopmentDeviationType;
            Behavior = dto.BehaviorDeviationType;
        }
    }
}
