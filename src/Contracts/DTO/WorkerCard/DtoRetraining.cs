/*
 * Serializable record of one professional retraining of a worker. It shares the document, period
 * and reason types with DtoQualificationUpgrade but keeps the specialization as plain text.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Профессиональная переподготовка работника.
    /// </summary>
    [Serializable]
    public class DtoRetraining : DtoIdentified
    {
        public string Specialization { get; set; }
        public RetrainingDocumentType RetrainingDocumentType { get; set; }
        public QualificationUpgradeDocument Document { get; set; }
        public Period Period { get; set; }
        public QualificationUpgradeReason Reason { get; set; }
    }
}
