/*
 * One identity document of a worker: series, number, issue date, issuer, type, and a name for
 * other kinds of document. It is filled by the five-argument constructor or from a DtoDocument.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("Удостоверение личности сотрудника", "")]
    public class WorkerDocument : VersionedStuderObject
    {
        [RussianNames("Серия")] public virtual string Seria { get; set; }
        [RussianNames("Номер")] public virtual string Number { get; set; }
        [RussianNames("Дата выдачи")] public virtual DateTime? GivenDate { get; set; }
        [RussianNames("Кем выдан")] public virtual string GivenBy { get; set; }
        [RussianNames("Тип документа")] public virtual DocumentType DocType { get; set; }
        [RussianNames("Название другого документа")] public virtual string OtherDocumentName { get; set; }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public WorkerDocument() { }
        /// <summary>
        /// Worker.UpdateFromDto(DtoNewWorker) uses this constructor. OtherDocumentName is not among
        /// its arguments and stays null.
        /// </summary>
        public WorkerDocument(string seria, string number, DateTime? givenDate, string givenBy, DocumentType docType)
        {
            Seria = seria;
            Number = number;
            GivenDate = givenDate;
            GivenBy = givenBy;
            DocType = docType;
        }

        /// <summary>
        /// Copies five fields from the DTO and leaves OtherDocumentName untouched. Changing DocType
        /// here does not change the key this document has in its worker's Documents map.
        /// </summary>
        public virtual void UpdateFromDto(DtoDocument dto)
        {
            GivenBy = dto.GivenBy;
            GivenDate = dto.GivenDate;
            Number = dto.Number;
            Seria = dto.Seria;
            DocType = dto.DocumentType;
        }
    }
}
