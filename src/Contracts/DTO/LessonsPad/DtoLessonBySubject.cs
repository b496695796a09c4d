using System;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.StudyPlan;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.LessonsPad
{
    /// <summary>
    ///     Занятие по предмету: часы, преподаватель и число учеников по группам.
    /// </summary>
    [Serializable]
    public class DtoLessonBySubject
    {
        public long LessonId { get; set; }
        public DtoLesson Lesson { get; set; }
        public DtoSubject Subject { get; set; }
        public DtoWorker Teacher { get; set; }
        public LessonType LessonType { get; set; }
        public bool DeepStudy { get; set; }
        public AdvancedLearningType? DeepStudyType { get; set; }
    }
}
