/*
 * Describes one vacancy of an educational institution, linked to it by OuId. There is no
 * constructor beyond the default, so each property is set on its own.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Вакансия ОУ: часы и предоставляемое жильё.
    /// </summary>
    [Serializable]
    public class DtoVacancy : DtoIdentified
    {
        public long OuId { get; set; }
        public SubjectVacancyType SubjectVacancyType { get; set; }
        /// <summary>
        /// Hours are doubles, so fractional values can be stored. Base and additional hours are
        /// kept apart.
        /// </summary>
        public double BaseHours { get; set; }
        public double AdvHours { get; set; }
        public FlatType FlatType { get; set; }
        public int Rooms { get; set; }
        public double FloorArea { get; set; }
        public Period Period { get; set; }
    }
}
