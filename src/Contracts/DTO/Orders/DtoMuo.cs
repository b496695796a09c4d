/*
 * Carries a МУО record for serialization: the Id from DtoIdentified, name and address, four
 * classifier codes as text, the director and deputy with their contacts, the curator, the report
 * author and an optional application server id.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     МУО.
    /// </summary>
    [Serializable]
    public class DtoMuo : DtoIdentified
    {
        public string MuoName { get; set; }
        public DtoAddress Address { get; set; }
        public string OKPO { get; set; }
        public string OKATO { get; set; }
        public string OKOGU { get; set; }
        public string OKFS { get; set; }
        /// <summary>
        ///     Руководитель
        /// </summary>
        public string Director { get; set; }
        /// <summary>
        ///     Ответственный по отчетам
        /// </summary>
        public string ReportCreator { get; set; }
        public string DirectorJob { get; set; }
        public string DirectorPhone { get; set; }
        public string DirectorEmail { get; set; }
        /// <summary>
        ///     Заместитель
        /// </summary>
        public string Substitute { get; set; }
        public string SubstituteJob { get; set; }
        public string SubstitutePhone { get; set; }
        public string KiasuoCuratorFio { get; set; }
        /// <summary>
        /// Nullable, so a МУО with no application server set carries null here rather than 0.
        /// </summary>
        public long? ApplicationServerId { get; set; }
    }
}
