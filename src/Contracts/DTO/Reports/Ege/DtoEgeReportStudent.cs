using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Ege
{
    /// <summary>
    /// Ученик в списке экзамена.
    /// </summary>
    [Serializable]
    public class DtoEgeReportStudent
    {
        public string Fio { get; set; }
        public string BirthDate { get; set; }
        public string Passport { get; set; }
        public string SchoolClass { get; set; }
        public string Ou { get; set; }
        /// <summary>
        /// Subjects joined with ", ".
        /// </summary>
        public string Subjects { get; set; }
    }
}
