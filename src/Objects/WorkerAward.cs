/*
 * Holds one award given to a worker together with its supporting Document, and converts it to and
 * from DtoWorkerAward. The Document fields are flattened into the DTO and rebuilt from it.
 * CreatedByOrder and Worker take no part in either conversion.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{
    [RussianNames("Награды", "награды работника")]
    public class WorkerAward : VersionedStuderObject
    {
        [RussianNames("награда", "")] public virtual WorkerAwardSubType Award { get; set; }

        [RussianNames("cоздан приказом", "")] public virtual bool CreatedByOrder { get; set; }

        [RussianNames("дата награждения", "")] public virtual DateTime? AwardDate { get; set; }

        [RussianNames("тип награды", "")] public virtual WorkerAwardType? AwardType { get; set; }

        [RussianNames("Документ", "")] public virtual Document Document { get; set; }

        [RussianNames("Сотрудник", "")] public virtual Worker Worker { get; set; }

        /// <summary>
        /// Reads Document with no null check, so a Document must exist. UpdateFromDto creates one
        /// when it is missing.
        /// </summary>
        public virtual DtoWorkerAward ToDtoWorkerAward()
        {
            return new DtoWorkerAward
                              {
                                  AwardDate = AwardDate,
                                  AwardSubType = Award,
                                  AwardType = AwardType,
                                  DocumentDate = Document.DocumentDate,
                                  DocumentName = Document.DocumentTitle,
                                  DocumentNumber = Document.DocumentNumber,
                                  DocumentSeria = Document.DocumentSeria,
                                  Id = Id
                              };
        }

        /// <summary>
        /// Overwrites the award fields and then the document fields. An existing Document is
        /// reused, so it keeps its identity across updates.
        /// </summary>
        public virtual void UpdateFromDto(DtoWorkerAward dto)
        {
            AwardDate = dto.AwardDate;
            Award = dto.AwardSubType;
            AwardType = dto.AwardType;
            // A new award has no Document yet. Creating one here lets the four document fields
            // below be copied.
            if (Document == null)
            {
                Document = new Document();
            }
            Document.DocumentDate = dto.DocumentDate;
            Document.DocumentTitle = dto.DocumentName;
            Document.DocumentNumber = dto.DocumentNumber;
            Document.DocumentSeria = dto.DocumentSeria;
        }
    }
}
