/*
 * Ties a worker to one profession from the OccupationType dictionary, with a flag marking whether
 * it is the main one. ToString shows the profession text. DtoOccupation and UpdateFromDto map to
 * and from the worker card DTO.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    /// <summary>
    ///     Профессия работника
    /// </summary>
    [RussianNames("Профессия работника", "")]
    public class Occupation : VersionedStuderObject
    {
        /// <summary>
        ///     Основная профессия сотрудника
        /// </summary>
        [RussianNames("Основания профессия сотрудника")]
        public virtual bool IsMain { get; set; }

        /// <summary>
        ///     Профессия
        /// </summary>
        [RussianNames("Профессия", "")]
        public virtual OccupationType Profession { get; set; }

        public override string ToString()
        {
            // An occupation without a profession renders as an empty string rather than throwing.
            if (Profession == null)
                return string.Empty;
            return Profession.Text;
        }

        public virtual Contracts.DTO.WorkerCard.DtoOccupation DtoOccupation()
        {
            return new Contracts.DTO.WorkerCard.DtoOccupation
            {
                IsMain = IsMain,
                OccupationType = Profession,
                Id = Id
            };
        }

        /// <summary>
        /// Id is not copied back, so the entity keeps its identity whatever the DTO carries; dto is
        /// dereferenced at once and must not be null.
        /// </summary>
        public virtual void UpdateFromDto(Contracts.DTO.WorkerCard.DtoOccupation dto)
        {
            IsMain = dto.IsMain;
            Profession = dto.OccupationType;
        }
    }
}
