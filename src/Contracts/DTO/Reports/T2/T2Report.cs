/*
 * Gathers everything printed on a worker's personal card (form Т-2): organisation and registry
 * data, identity, education, occupations, length of service, family, addresses, orders, training,
 * awards, vacations and benefits. Most scalar fields are strings, so dates and numbers arrive
 * already formatted as text. The type is serializable, has no logic, and relies on the report
 * builder to fill it.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Components;
using Contracts.DTO.WorkerCard;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.T2
{
    /// <summary>
    /// Личная карточка работника (форма Т-2).
    /// </summary>
    [Serializable]
    public class T2Report
    {
        public string OuName { get; set; }
        /// <summary>
        /// Plain text like the other dates here, so any formatting must happen before the card is
        /// built.
        /// </summary>
        public string Now { get; set; }
        public string RegistryNumber { get; set; }
        public string RegistryLetter { get; set; }
        public string INN { get; set; }
        public string Pensionnoe { get; set; }
        public string JobCharacter { get; set; }
        public string JobType { get; set; }
        public string Sex { get; set; }
        public Fio Fio { get; set; }
        public string BirthDate { get; set; }
        public string BirthPlace { get; set; }
        public string Citizenship { get; set; }
        public DtoDocument PassportRF { get; set; }
        public string Education { get; set; }
        /// <summary>
        /// No list property has an initializer, so each one stays null until it is assigned, and
        /// consumers must handle null as well as empty.
        /// </summary>
        public List<DtoForeignLanguage> ForeignLanguages { get; set; }
        public List<DtoEducationDocument> EducationDocuments { get; set; }
        public List<DtoPostGraduateDocument> PostGraduateDocuments { get; set; }
        /// <summary>
        /// Kept apart from the Occupations list, and nothing here keeps the two consistent.
        /// </summary>
        public DtoOccupation PrimaryOccupation { get; set; }
        public List<DtoOccupation> Occupations { get; set; }
        public DtoT2Stazh Stazh { get; set; }
        public string MaritalStatus { get; set; }
        public List<DtoFamilyMember> FamilyMembers { get; set; }
        public string RegAddress { get; set; }
        public string LiveAddress { get; set; }
        /// <summary>
        /// Unlike the dismissal order, which is a separate object, the hiring order is stored as
        /// two loose strings.
        /// </summary>
        public string JobGrantedOrderNumber { get; set; }
        public string JobGrantedOrderDate { get; set; }
        public List<DtoT2JobSuggestedOrder> JobChanges { get; set; }
        public List<DtoAttestation> Attestations { get; set; }
        public List<DtoQualificationUpgrade> QualificationUpgrades { get; set; }
        public List<DtoRetraining> Retrainings { get; set; }
        public List<DtoWorkerAward> WorkerAwards { get; set; }
        public List<DtoT2Vacation> Vacations { get; set; }
        public List<DtoSocialPrivilege> SocialPrivileges { get; set; }
        public List<DtoPartTimeStudying> PartTimeStudyings { get; set; }
        /// <summary>
        /// Null when the worker has no dismissal order.
        /// </summary>
        public DtoT2JobCancelledOrder JobCanceledOrder { get; set; }
    }
}
