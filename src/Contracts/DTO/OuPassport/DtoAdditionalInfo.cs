/*
 * Carries the additional part of an ОУ passport for serialization: kind and subkind, legal form,
 * ownership, department, the dates and issuing bodies of attestation, opening and charter, and
 * contact details.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.OuPassport
{
    /// <summary>
    /// Паспорт ОУ: дополнительные сведения (вид, устав, контакты).
    /// </summary>
    [Serializable]
    public class DtoAdditionalInfo
    {
        public OuClass? OuClass { get; set; }
        public OuSubclass? OuSubclass { get; set; }
        public JuridicalFormType JuridicalForm { get; set; }
        public PropertyType PropertyType { get; set; }

        /// <summary>
        /// Ведомственная принадлежность.
        /// </summary>
        public BossInstitutionType Vedomstvo { get; set; }

        /// <summary>
        /// Each date is a nullable DateTime, so an unknown date stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? AttestationOuDate { get; set; }
        public DateTime? OpenOuDate { get; set; }
        public string OrganOpenOu { get; set; }
        public DateTime? UstavOuDate { get; set; }
        public string NumberUstavOu { get; set; }
        public string OrganUstavOu { get; set; }

        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebSite { get; set; }
    }
}
