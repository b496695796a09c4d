/*
 * Describes one lesson of a class study plan by linking its hours entry, subject, teacher and
 * student groups. All of these are fixed through one constructor that passes the id to
 * DtoIdentified.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.StudyPlan
{
    /// <summary>
    ///     Занятие в учебном плане: часы, предмет, преподаватель и группы.
    /// </summary>
    [Serializable]
    public class DtoLessonInStudyPlan : DtoIdentified
    {
        /// <summary>
        /// Arguments are stored without checks. Groups keeps the caller's list reference, so later
        /// changes to that list show through this property.
        /// </summary>
        public DtoLessonInStudyPlan(long id, DtoSubjectHours subjectHours, DtoSubject subject, DtoWorker teacher,
                                    IList<DtoStudentGroup> groups, LessonType lessonType, bool advancedLearning,
                                    AdvancedLearningType? advancedLearningType, bool tariff) : base(id)
        {
            SubjectHours = subjectHours;
            Subject = subject;
            Teacher = teacher;
            Groups = groups;
            LessonType = lessonType;
            // AdvancedLearning and AdvancedLearningType are set independently, and the type stays
            // nullable whatever the flag holds.
            AdvancedLearning = advancedLearning;
            AdvancedLearningType = advancedLearningType;
            Tariff = tariff;
        }

        /// <summary>
        /// Points to the DtoSubjectHours entry, that is, the federal, regional and school hours row
        /// this lesson belongs to.
        /// </summary>
        public DtoSubjectHours SubjectHours { get; set; }
        public DtoSubject Subject { get; set; }
        public DtoWorker Teacher { get; set; }
        public IList<DtoStudentGroup> Groups { get; set; }
        public LessonType LessonType { get; set; }
        public bool AdvancedLearning { get; set; }
        public AdvancedLearningType? AdvancedLearningType { get; set; }
        /// <summary>
        ///     Тарифицировать занятие
        /// </summary>
        public bool Tariff { get; set; }
    }
}
