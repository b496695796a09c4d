using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.StudentsInClass
{
    /// <summary>
    /// Строка списка учеников школы: класс, классный руководитель, ученик и выбранные
    /// дополнительные колонки.
    /// </summary>
    [Serializable]
    public class StudentsInClassInfo
    {
        public string SchoolClass { get; set; }
        public string TeacherFio { get; set; }
        public string StudentFio { get; set; }
        /// <summary>
        /// One text per extra column chosen in the mask.
        /// </summary>
        public string[] AddInfo { get; set; }

        /// <summary>
        /// The generator groups query rows by this object, so rows of one pupil in one class
        /// must compare equal. AddInfo is filled after grouping and is left out.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as StudentsInClassInfo;
            return other != null && SchoolClass == other.SchoolClass && TeacherFio == other.TeacherFio &&
                   StudentFio == other.StudentFio;
        }

        public override int GetHashCode()
        {
            return (SchoolClass ?? string.Empty).GetHashCode() ^ (TeacherFio ?? string.Empty).GetHashCode() ^
                   (StudentFio ?? string.Empty).GetHashCode();
        }
    }
}
