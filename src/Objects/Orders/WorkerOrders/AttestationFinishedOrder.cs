/*
 * A worker order recording a completed attestation: the qualification obtained, the statute
 * paragraph, the attestation date and the protocol document as its basis. It adds only data to
 * WorkerOrder.
 */
using System;
using Contracts.Attributes;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
    [RussianNames("Приказ об аттестации")]
    public class AttestationFinishedOrder : WorkerOrder
    {
        [RussianNames("полученная квалификация", "")]
        public virtual QualificationType QualificationType { get; set; }

        [RussianNames("пункт устава", "")]
        public virtual string Paragraph { get; set; }

        [RussianNames("дата аттестации", "")]
        public virtual DateTime? AttestationDate { get; set; }

        [RussianNames("Основание", "")]
        public virtual ReasonDocument Protocol { get; set; }
    }
}
