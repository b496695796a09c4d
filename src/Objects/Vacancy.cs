/*
 * A vacancy at an Ou: the subject it covers, base and additional hours, the housing offered (type,
 * rooms, floor area) and its period. ToDto and UpdateFromDto convert it to and from DtoVacancy.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Вакансия", "вакансия")]
    public class Vacancy : VersionedStuderObject
    {
        [RussianNames("ОУ")] public virtual Ou Ou { get; set; }

        [RussianNames("Вакансия по предмету")] public virtual SubjectVacancyType SubjectVacancy { get; set; }

        [RussianNames("Часы по вакансии основной предмет", "")] public virtual double BaseHours { get; set; }

        [RussianNames("Часы по вакансии дополнительные предметы", "")] public virtual double AdvHours { get; set; }

        [RussianNames("Тип предоставляемого жилья")] public virtual FlatType Flat { get; set; }

        [RussianNames("Количество комнат", "")] public virtual int Rooms { get; set; }

        [RussianNames("Общая площадь жилья", "")] public virtual double FloorArea { get; set; }

        [RussianNames("Период", "")] public virtual Period Period { get; set; }

        /// <summary>
        /// Reads Ou.Id, so Ou must be set before the call. The DTO carries only that id, not the Ou
        /// itself.
        /// </summary>
        public virtual DtoVacancy ToDto()
        {
            return new DtoVacancy
                       {
                           Id = Id,
                           OuId = Ou.Id,
                           AdvHours = AdvHours,
                           BaseHours = BaseHours,
                           FlatType = Flat,
                           FloorArea = FloorArea,
                           Rooms = Rooms,
                           SubjectVacancyType = SubjectVacancy,
                           Period = Period
                       };
        }

        /// <summary>
        /// Copies Id from the DTO along with the data fields, so the DTO decides which record this
        /// object stands for. Ou is left unchanged, even though the DTO carries OuId.
        /// </summary>
        public virtual void UpdateFromDto(DtoVacancy dtoVacancy)
        {
            Id = dtoVacancy.Id;
            AdvHours = dtoVacancy.AdvHours;
            BaseHours = dtoVacancy.BaseHours;
            Flat = dtoVacancy.FlatType;
            FloorArea = dtoVacancy.FloorArea;
            AdvHours = dtoVacancy.AdvHours;
            Rooms = dtoVacancy.Rooms;
            SubjectVacancy = dtoVacancy.SubjectVacancyType;
            Period = dtoVacancy.Period;
        }
    }
}
