/*
 * A lesson in a study plan: subject, hours, teacher, advanced-study settings, tariff flag, mark
 * types and student groups. Two projections serve different views. One builds DtoLessonInStudyPlan
 * with the groups and their student counts. The other builds DtoLessonBySubject, with the hour
 * split flattened into a nested DtoLesson.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.LessonsPad;
using Contracts.DTO.StudyPlan;
using Contracts.DTO.WorkerCard;

namespace DB.Objects
{

    [RussianNames("Занятие", "")]
    public class Lesson : VersionedStuderObject
    {
        [RussianNames("Предмет", "")]
        public virtual Subject Subject { get; set; }

        [RussianNames("Часы по предмету", "")]
        public virtual SubjectHours SubjectHours { get; set; }

        [RussianNames("Углубленное изучение", "")]
        public virtual bool AdvancedLearning { get; set; }

        [RussianNames("тип углубленного изучение", "")]
        public virtual AdvancedLearningType? AdvLearningType { get; set; }

        [RussianNames("Тип занятия", "")]
        public virtual LessonType LessonType { get; set; }

        [RussianNames("Тарифицировать занятие", "")]
        public virtual bool Tariff { get; set; }

        [RussianNames("Преподаватель")]
        public virtual Worker Teacher { get; set; }

        [RussianNames("Типы оценок на занятии")]
        public virtual IList<MarkType> MarkTypes { get; set; }

        [RussianNames("Группы на занятии")]
        public virtual IList<StudentGroup> Groups { get; set; }

        /// <summary>
        /// Groups starts empty so that ToDtoLessonInStudyPlan can enumerate it on a new lesson.
        /// MarkTypes gets no list and stays null.
        /// </summary>
        public Lesson()
        {
            Groups = new List<StudentGroup>();
        }

        public virtual DtoLessonInStudyPlan ToDtoLessonInStudyPlan()
        {
            // Each group is converted together with its StudentInClasses.Count; for example, a
            // group with 12 entries there is reported with 12.
            var groups = Groups.Select(t => t.ToDtoStudentGroup(t.StudentInClasses.Count)).ToList();
            // Teacher is the only reference checked for null. SubjectHours and Subject are used
            // without a check, so both must be set.
            return new DtoLessonInStudyPlan(Id, SubjectHours.ToDtoSubjectHours(), Subject.ToDtoSubject(), Teacher != null ? Teacher.ToDtoWorker():null, groups, LessonType, AdvancedLearning,AdvLearningType,Tariff);
        }

        public virtual DtoLessonBySubject ToDtoLessonBySubject()
        {
            // Hours are copied from SubjectHours, with HoursOu going into HoursSchool. The subject
            // appears twice: as its Text inside DtoLesson and as a full DTO. Groups and Tariff are
            // not included.
            return new DtoLessonBySubject
                       {
                           DeepStudy =  AdvancedLearning,
                           DeepStudyType = AdvLearningType,
                           LessonId = Id,
                           LessonType = LessonType,
                           Lesson =  new DtoLesson{
                                 HoursFederal = SubjectHours.HoursFederal,
                                 HoursRegional = SubjectHours.HoursRegional,
                                 HoursSchool = SubjectHours.HoursOu,
                                 Subject = Subject.Text,
                           },
                           Subject = Subject.ToDtoSubject(),
                           Teacher = Teacher != null ? Teacher.ToDtoWorker() : null,
                       };
        }
    }
}
