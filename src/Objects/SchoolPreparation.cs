/*
 * Persistent record of one school's preparation for a study year: paired total/done counters
 * (OgpnTotal/OgpnDone, RpndTotal/RpndDone), the acceptance flag and dates, and the list of repair
 * jobs. ToDto flattens it into a DtoSchoolPreparation, sending the school as its Id and converting
 * the year and each repair through their own ToDto. UpdateFromDto copies the editable values back
 * and rebuilds the repair list from the DTO's JobList. Ou and StudyYear are only read by these
 * conversions and are never written by them.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.SchoolPreparation;
using System.Linq.Expressions;
using System;

namespace DB.Objects
{
    [RussianNames("Подготовка ОУ к учебному году")]
    public class SchoolPreparation : VersionedStuderObject
    {
        [RussianNames("Список работ по школе", "")]
        public virtual IList<SchoolPreparationRepair> RepairList { get; set; }

        [RussianNames("Предписания ОГПН всего", "")]
        public virtual int OgpnTotal { get; set; }

        [RussianNames("Предписания ОГПН выполнено ", "")]
        public virtual int OgpnDone { get; set; }

        [RussianNames("Школа принята муниципальной комиссией", "")]
        public virtual bool AcceptComission { get; set; }

        [RussianNames("Дата записи", "")]
        public virtual DateTime DateRecord { get; set; }

        [RussianNames("Оу", "")]
        public virtual Ou Ou { get; set; }

        [RussianNames("Учебный год", "")]
        public virtual StudyYear StudyYear { get; set; }

        [RussianNames("Предписания Роспотребнадзора всего ", "")]
        public virtual int RpndTotal { get; set; }

        [RussianNames("Предписания Роспотребнадзора выполнено ", "")]
        public virtual int RpndDone { get; set; }

        [RussianNames("Дата принятия комиссией", "")]
        public virtual DateTime? DateAccept { get; set; }

        /// <summary>
        /// Ou, StudyYear and RepairList must all be non-null, since each is dereferenced here.
        /// JobList is a new list, so changing it does not alter RepairList.
        /// </summary>
        public virtual DtoSchoolPreparation ToDto()
        {
            return new DtoSchoolPreparation
                       {
                           Id = Id,
                           OuId = Ou.Id,
                           AcceptComission = AcceptComission,
                           DateRecord = DateRecord,
                           DateAccept = DateAccept,
                           OgpnDone = OgpnDone,
                           OgpnTotal = OgpnTotal,
                           RpndDone = RpndDone,
                           RpndTotal = RpndTotal,
                           StudyYear = StudyYear.ToDto(),
                           JobList = RepairList.Select(t => t.ToDto()).ToList()
                       };
        }

        public virtual void UpdateFromDto(DtoSchoolPreparation dto)
        {
            AcceptComission = dto.AcceptComission;
            // A DTO with no DateRecord makes .Value throw InvalidOperationException before any
            // later field is copied, while AcceptComission has already been set by then.
            DateRecord = dto.DateRecord.Value;
            OgpnDone = dto.OgpnDone;
            OgpnTotal = dto.OgpnTotal;
            RpndDone = dto.RpndDone;
            RpndTotal = dto.RpndTotal;
            DateAccept = dto.DateAccept;
            // Replaces the whole list rather than merging: each DTO job becomes a new
            // SchoolPreparationRepair carrying the DTO's Id, and stored jobs missing from JobList
            // are simply absent from the new list.
            RepairList = dto.JobList.Select(t => new SchoolPreparationRepair().UpdateFromDto(t)).ToList();
        }
       
    }
}
