/*
 * Serializable general section of a worker card: name, sex, birth data, citizenship, education,
 * marital status, identification numbers and registration details. It does not derive from
 * DtoIdentified.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    /// Карточка работника: общие сведения.
    /// </summary>
    [Serializable]
    public class DtoWorkerGeneralData
    {
        public Fio Fio { get; set; }
        /// <summary>
        /// Sex, BirthDate, Education and LivingPlaceRegistrationDate are nullable and may be unset;
        /// Citizenship and MaritalStatus are not nullable.
        /// </summary>
        public Sex? Sex { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthPlace { get; set; }
        public CitizenshipType Citizenship { get; set; }
        public EducationType? Education { get; set; }
        public MaritalStatusType MaritalStatus { get; set; }
        public string InnNumber { get; set; }

        /// <summary>
        /// Номер пенсионного свидетельства.
        /// </summary>
        public string Pensionnoe { get; set; }

        public string KiasuoCode { get; set; }

        /// <summary>
        /// Табельный номер.
        /// </summary>
        public string LkNumber { get; set; }

        public DateTime? LivingPlaceRegistrationDate { get; set; }
        /// <summary>
        /// Plain flag, false by default.
        /// </summary>
        public bool YoungSpecialist { get; set; }
    }
}
