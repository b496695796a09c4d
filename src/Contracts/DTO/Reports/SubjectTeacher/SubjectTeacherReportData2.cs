using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.SubjectTeacher
{
    /// <summary>
    /// Строка списка неуспевающих и неаттестованных учеников в отчете учителя-предметника.
    /// </summary>
    [Serializable]
    public class SubjectTeacherReportData2
    {
        public int Number { get; set; }
        public string Fio { get; set; }
        public string ClassGroup { get; set; }
        /// <summary>
        /// "2" or "неаттестован".
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Subjects joined with ", ".
        /// </summary>
        public string Subjects { get; set; }

        /// <summary>
        /// The generator keys a dictionary by this object, so rows with the same pupil, group
        /// and reason must compare equal. Number and Subjects are set after the dictionary is
        /// built and are left out.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SubjectTeacherReportData2;
            return other != null && Fio == other.Fio && ClassGroup == other.ClassGroup && Reason == other.Reason;
        }

        public override int GetHashCode()
        {
            return (Fio ?? string.Empty).GetHashCode() ^ (ClassGroup ?? string.Empty).GetHashCode() ^
                   (Reason ?? string.Empty).GetHashCode();
        }
    }
}
