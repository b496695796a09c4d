/*
 * One lesson row for a student: id, lesson type, subject, total hours and marks keyed by standard
 * mark type.
 */
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Objects
{
    public class StudentLesson
    {
        public long Id { get; set; }

        public LessonType LessonType { get; set; }

        public string Subject { get; set; }

        public double Hours { get; set; }

        public Dictionary<StandardMarkType, string> Marks { get; set; }

        public StudentLesson()
        {
            Marks = new Dictionary<StandardMarkType, string>();
        }

        /// <summary>
        /// Hours stores the sum of the three parts; for example 2 + 0.5 + 1 gives 3.5. Both
        /// constructors start Marks as an empty dictionary, not null.
        /// </summary>
        public StudentLesson(long id, LessonType lessonType, string subject, double hoursFederal, double hoursRegional, double hoursOu)
        {
            Id = id;
            LessonType = lessonType;
            Subject = subject;
            Hours = hoursFederal + hoursRegional + hoursOu;
            Marks = new Dictionary<StandardMarkType, string>();
        }
    }
}
