/*
 * Serializable record of one postgraduate education document of a worker: the education type, the
 * institution and graduation year, the specialization, and the document's kind, title, series,
 * number and date.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Документ о послевузовском образовании.
    /// </summary>
    [Serializable]
    public class DtoPostGraduateDocument : DtoIdentified
    {
        public PostGraduateEducationType PostGraduateType { get; set; }
        /// <summary>
        ///     Код по ОКИН
        /// </summary>
        public string OKIN { get; set; }
        public string Institution { get; set; }
        /// <summary>
        /// GraduateYear and DocumentDate are nullable and may stay unset.
        /// </summary>
        public int? GraduateYear { get; set; }
        public Specialization Specialization { get; set; }
        public EducationDocumentType EducationDocumentType { get; set; }
        public string DocumentTitle { get; set; }
        public string DocumentSeria { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentDate { get; set; }
    }
}
