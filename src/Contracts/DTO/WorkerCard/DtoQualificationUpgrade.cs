/*
 * Serializable record of one qualification upgrade of a worker: the upgrade kind, the institution
 * type, the document type and document, the period of study and its reason.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Повышение квалификации работника.
    /// </summary>
    [Serializable]
    public class DtoQualificationUpgrade : DtoIdentified
    {
        public UpgradeType UpgradeType { get; set; }
        public UpgOrganisationType Institution { get; set; }
        public EducationDocumentType DocumentType { get; set; }
        /// <summary>
        /// Uses the same QualificationUpgradeDocument type as DtoRetraining.
        /// </summary>
        public QualificationUpgradeDocument Document { get; set; }
        public Period Period { get; set; }
        public QualificationUpgradeReason Reason { get; set; }
    }
}
