/*
 * Serializable description of one test (exam): its code and texts, who takes part, the organizer,
 * the period and the subjects. The class derives from DtoIdentified.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Orders;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Test
{
    /// <summary>
    ///     Тестирование (экзамен).
    /// </summary>
    [Serializable]
    public class DtoTest : DtoIdentified
    {
        public string Code { get; set; }
        public string Text { get; set; }
        public string ShortText { get; set; }
        public TestParticipantsType ParticipantsType { get; set; }
        /// <summary>
        /// Nullable, so a test may have no organizer set.
        /// </summary>
        public long? OrganizerId { get; set; }
        public Period Period { get; set; }
        public List<DtoEgeSubject> Subjects { get; set; }
    }
}
