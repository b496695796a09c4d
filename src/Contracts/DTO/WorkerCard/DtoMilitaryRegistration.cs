/*
 * Serializable military registration details of a worker. Unlike most worker card DTOs here, it
 * does not derive from DtoIdentified.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.WorkerCard
{
    /// <summary>
    ///     Воинский учёт работника.
    /// </summary>
    [Serializable]
    public class DtoMilitaryRegistration
    {
        public AttitudeToMilitary AttitudeToMilitary { get; set; }
        public string Category { get; set; }
        public string Rank { get; set; }
        public string Profile { get; set; }
        /// <summary>
        ///     Код ВУС
        /// </summary>
        public string VusCode { get; set; }
        public string HealthCategory { get; set; }
        public string Voenkomat { get; set; }
        /// <summary>
        /// Registered and Unregistered are kept as free text, not as dates.
        /// </summary>
        public string Registered { get; set; }
        public string Unregistered { get; set; }
    }
}
