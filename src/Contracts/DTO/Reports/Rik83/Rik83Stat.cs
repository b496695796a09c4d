using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik83
{
    /// <summary>
    /// Сведения об одной ставке работника для отчета РИК-83.
    /// </summary>
    [Serializable]
    public class Rik83Stat
    {
        public long WorkerId { get; set; }
        public string Fio { get; set; }
        public Sex Sex { get; set; }
        /// <summary>
        /// Position name; "Директор" or "Заместитель" for management staff.
        /// </summary>
        public string Stavka { get; set; }
        public string TypeOu { get; set; }
        /// <summary>
        /// Short subject names, in lower case.
        /// </summary>
        public List<string> Subjects { get; set; }
        /// <summary>
        /// Teaching experience in years; -1 when there is no record.
        /// </summary>
        public int PedStaz { get; set; }
        public string TeacherProfile { get; set; }
        public string ProfileSubject { get; set; }
        public bool IsObjTeacher { get; set; }
        public EducationType Education { get; set; }
        public string EducationText { get; set; }
        public int Vozrast { get; set; }
        /// <summary>
        /// Pay grade; 7 when the position has no rating.
        /// </summary>
        public int Razriad { get; set; }
        public bool OnlyNotRussian { get; set; }
        public bool IsDirected { get; set; }
    }
}
