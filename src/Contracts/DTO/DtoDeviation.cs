/*
 * Groups a pupil's health and development features. Unlike the neighbouring DTOs it has no Id,
 * since it does not derive from DtoIdentified, and only the full constructor creates it.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Особенности развития и здоровья ученика.
    /// </summary>
    [Serializable]
    public class DtoDeviation
    {
        public DtoDeviation(InvalidType invalidType, HealthDeviationType healthDeviationType,
                            DevelopmentDeviationType? developmentDeviationType,
                            BehaviorDeviationType behaviorDeviationType)
        {
            InvalidType = invalidType;
            HealthDeviationType = healthDeviationType;
            DevelopmentDeviationType = developmentDeviationType;
            BehaviorDeviationType = behaviorDeviationType;
        }

        public InvalidType InvalidType { get; set; }
        public HealthDeviationType HealthDeviationType { get; set; }
        /// <summary>
        /// This is the only nullable feature: the development deviation may be unset, while the
        /// invalid, health and behaviour types always hold some value.
        /// </summary>
        public DevelopmentDeviationType? DevelopmentDeviationType { get; set; }
        public BehaviorDeviationType BehaviorDeviationType { get; set; }
    }
}
