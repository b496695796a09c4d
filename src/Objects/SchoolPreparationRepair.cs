/*
 * Persistent entity for one repair job within a school's preparation, holding three finance
 * amounts, the amount spent and the work period. UpdateFromDto and ToDto map it to and from
 * DtoSchoolPreparationRepair field by field, turning the DTO's BeginDate and EndDate into a Period
 * and back again. The SchoolPreparation back-reference is neither read nor written by either
 * conversion.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.SchoolPreparation;
using Contracts.DTO.Components;
using Contracts.DTO.Identified;

namespace DB.Objects
{
    [RussianNames("Виды работ по подготовке ОУ к учебному году")]
    public class SchoolPreparationRepair : VersionedStuderObject
    {
        [RussianNames("Наименование работ", "")]
        public virtual SchoolPreparationName SchoolPreparationName { get; set; }

        [RussianNames("Вид работ", "")]
        public virtual string SchoolPreparationType { get; set; }

        [RussianNames("Финансирование из муниципального бюджета и других источников, тыс. рублей", "")]
        public virtual double MuoFinance { get; set; }

        [RussianNames("Финансирование из краевого бюджета, тыс. рублей", "")]
        public virtual double RegionFinance { get; set; }

        [RussianNames("Период работ", "")]
        public virtual Period Period { get; set; }

        [RussianNames("Освоено средств", "")]
        public virtual double TotalSpent { get; set; }

        [RussianNames("Финансирование из других источников, тыс. рублей", "")]
        public virtual double OtherFinance { get; set; }

        [RussianNames("подготовка школы", "")]
        public virtual SchoolPreparation SchoolPreparation { get; set; }

        public virtual SchoolPreparationRepair UpdateFromDto(DtoSchoolPreparationRepair dto)
        {
            // The Id comes from the DTO, so a fresh instance built in
            // SchoolPreparation.UpdateFromDto takes on the Id of the job it represents.
            Id = dto.Id;

            // A new Period replaces any existing one rather than changing it in place.
            Period = new Period(dto.BeginDate, dto.EndDate);
            MuoFinance = dto.MuoFinance;
            OtherFinance = dto.OtherFinance;
            RegionFinance = dto.RegionFinance;
            SchoolPreparationName = dto.SchoolPreparationName;
            SchoolPreparationType = dto.SchoolPreparationType;
            TotalSpent = dto.TotalSpent;
                       
            // Returning this lets the call sit inside a Select projection, which is how
            // SchoolPreparation.UpdateFromDto uses it.
            return this;
        }

        /// <summary>
        /// Period must be non-null, since both dates are read from it.
        /// </summary>
        public virtual DtoSchoolPreparationRepair ToDto()
        {
            return new DtoSchoolPreparationRepair
                       {
                           Id = Id,
                           BeginDate = Period.BeginDate,
                           EndDate = Period.EndDate,
                           MuoFinance = MuoFinance,
                           OtherFinance = OtherFinance,
                           RegionFinance = RegionFinance,
                           SchoolPreparationName = SchoolPreparationName,
                           SchoolPreparationType = SchoolPreparationType,
                           TotalSpent = TotalSpent
                       };
        }         
    }
}
