/*
 * Serializable record of one worker attestation: its date and decision, the document, the organ
 * type, the rating and the reason taken from dictionary types, plus a flag for records made by an
 * order.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Аттестация работника.
    /// </summary>
    [Serializable]
    public class DtoAttestation : DtoIdentified
    {
        /// <summary>
        /// Nullable, so the date may be left unset.
        /// </summary>
        public DateTime? AttestationDate { get; set; }
        public string AttestationDecision { get; set; }
        /// <summary>
        ///     Запись создана приказом
        /// </summary>
        public bool CreatedByOrder { get; set; }
        public AttestationDocument Document { get; set; }
        public PrikazOrganType OrganType { get; set; }
        public WorkerRating Rating { get; set; }
        public AttestationReason Reason { get; set; }
    }
}
