using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Занятие: предмет, часы и число учеников по группам.
    /// </summary>
    [Serializable]
    public class DtoLesson
    {
        public DtoLesson()
        {
            StudentsByGroups = new Dictionary<string, int>();
        }

        public string Subject { get; set; }
        public double HoursFederal { get; set; }
        public double HoursRegional { get; set; }
        public double HoursSchool { get; set; }
        /// <summary>
        ///     Число учеников по названию группы
        /// </summary>
        public Dictionary<string, int> StudentsByGroups { get; set; }
        /// <summary>
        ///     Число учеников на занятии; ученик нескольких групп считается один раз
        /// </summary>
        public int TotalStudents { get; set; }
    }
}
