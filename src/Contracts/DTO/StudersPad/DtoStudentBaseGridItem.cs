/*
 * Holds one row of a students grid, with its id passed to DtoIdentified and display fields copied
 * as given in one constructor.
 */
using System;
using Contracts.DTO.Components;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudersPad
{
    /// <summary>
    ///     Строка таблицы учеников.
    /// </summary>
    [Serializable]
    public class DtoStudentBaseGridItem : DtoIdentified
    {
        /// <summary>
        /// The id goes to the base class. SchoolClass arrives as ready text rather than as a class
        /// object.
        /// </summary>
        public DtoStudentBaseGridItem(long id, string kiasuoCode, Fio fio, string schoolClass, bool isActive,
                                      DateTime? birthDate, bool isDisabilities) : base(id)
        {
            KiasuoCode = kiasuoCode;
            Fio = fio;
            SchoolClass = schoolClass;
            // IsActive and IsDisabilities are plain bools and cannot be unknown, unlike the
            // nullable BirthDate.
            IsActive = isActive;
            BirthDate = birthDate;
            IsDisabilities = isDisabilities;
        }

        public string KiasuoCode { get; set; }
        public Fio Fio { get; set; }
        public string SchoolClass { get; set; }
        public bool IsActive { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        ///     Ученик с ограниченными возможностями здоровья (коррекционное обучение)
        /// </summary>
        public bool IsDisabilities { get; set; }
    }
}
