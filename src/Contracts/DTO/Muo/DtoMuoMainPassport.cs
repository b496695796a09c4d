/*
 * Holds the main details of a МУО passport for serialization: its name, address, classifier codes
 * as text, and the names, jobs and contacts of the head, the assistant, the curator and the
 * responsible person.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Muo
{
    /// <summary>
    ///     Основные сведения паспорта МУО.
    /// </summary>
    [Serializable]
    public class DtoMuoMainPassport
    {
        public string MuoName { get; set; }
        /// <summary>
        /// No constructor sets anything, so Address and every string stay null until assigned.
        /// </summary>
        public DtoAddress Address { get; set; }
        public string Okato { get; set; }
        public string Okfs { get; set; }
        public string Okogu { get; set; }
        public string Okpo { get; set; }
        public string BossFio { get; set; }
        public string BossJobName { get; set; }
        public string BossPhone { get; set; }
        public string BossEmail { get; set; }
        public string AssistentFio { get; set; }
        public string AssistentJobName { get; set; }
        public string AssistentPhone { get; set; }
        public string KuratorFio { get; set; }
        public string ResponsibleFio { get; set; }
    }
}
