using System;
using System.Collections.Generic;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.ProverimCom;
using DB.Dao.Objects;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Lessons, with questions about whether marks or lessons exist before an edit.
    /// </summary>
    public interface ILessonDao : IBaseDao<Lesson>
    {
        /// <summary>
        /// The date picks which lessons apply to the student at that point in time.
        /// </summary>
        IList<StudentLesson> GetForStudent(long studentId, DateTime now);
        IList<Lesson> GetForClass(long schoolClassId);

        /// <summary>
        /// Names of subjects where the student has no mark of the given standard type as of the
        /// date.
        /// </summary>
        IList<string> GetSubjectNamesWithoutMarks(long studentId, StandardMarkType markType, DateTime now);
        /// <summary>
        /// These Has* checks answer yes/no only, so callers can block deleting anything that
        /// already holds marks or lessons.
        /// </summary>
        bool LessonHasMarks(long lessonId);
        bool SubjectHoursHasMarks(long subjectHoursId);
        bool SubjectHoursHasLessons(long subjectHoursId);
        bool StudyPlanHasLessons(long studyPlanId);
        bool StudyPlanHasMarks(long studyPlanId);
        IList<Lesson> GetForStudyPlan(long studyPlanId);
        IList<Lesson> GetForWorker(long workerId, DateTime now);

        /// <summary>
        /// Student counts for the lesson, keyed by group name.
        /// </summary>
        IDictionary<string, int> GetStudentByGroupCount(long lessonId);
        int GetTotalStudentsCount(long lessonId);
        /// <summary>
        /// The overload taking marks counts only the listed mark values; the shorter one takes no
        /// such filter.
        /// </summary>
        long CountMarks(long studentId, StandardMarkType markType, DateTime now, IList<MarkValue> marks);
        long CountMarks(long studentId, StandardMarkType markType, DateTime now);

        /// <summary>
        ///  возвращает для списка учеников их уроки
        /// </summary>
        /// <param name="students"> Список учеников </param>
        /// <param name="now"> Дата </param>
        /// <returns> cловарь: id -> уроки </returns>
        IDictionary<long, IList<Lesson>> GetForStudents(IList<Student> students, DateTime now);

        /// <summary>
        ///  возвращает для списка учеников их уроки
        /// </summary>
        /// <param name="students"> Список учеников </param>
        /// <param name="now"> Дата </param>
        /// <returns> cловарь: id -> уроки </returns>
        IDictionary<long, IList<StudentLesson>> GetForStudentsLite(IList<Student> students, DateTime now);

        /// <summary>
        /// Подсчет оценок с группировкай по типу урока
        /// </summary>
        /// <param name="studentId">Id ученика</param>
        /// <param name="markType">тип штатной отметки, для учета</param>
        /// <param name="now">год, для учета</param>
        /// <param name="marks">возможные варианты итоговых отметок - для подсчета</param>
        long CountMarksByLessonType(long studentId, StandardMarkType markType, DateTime now, IList<MarkValue> marks);

        /// <summary>
        /// получить обобщенную статистику для проверима, за указанную дату
        /// </summary>
        /// <param name="standardMarkType">тип оценки</param>
        /// <param name="date">за какую дату выбирать занятия</param>
        IList<ProverimComStat> GetMarksStat(StandardMarkType standardMarkType, DateTime date);
    }
}
