/*
 * Holds one parent of a student, filled through a single constructor.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudentCard
{
    /// <summary>
    ///     Родитель ученика.
    /// </summary>
    [Serializable]
    public class DtoParent
    {
        /// <summary>
        /// Each argument is copied to its property unchecked. A null birth date, education type or
        /// sex stays null.
        /// </summary>
        public DtoParent(Fio fio, DateTime? birthDate, EducationType? educationType, Sex? sex)
        {
            Fio = fio;
            BirthDate = birthDate;
            EducationType = educationType;
            Sex = sex;
        }

        public Fio Fio { get; set; }
        public DateTime? BirthDate { get; set; }
        public EducationType? EducationType { get; set; }
        public Sex? Sex { get; set; }
    }
}
