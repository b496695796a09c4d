/*
 * Looks up lessons and their marks for students, classes, study plans and teachers by running HQL
 * queries on the inherited session, and turns the returned rows into entities, StudentLesson
 * objects, dictionaries or counts. Most student queries share one join: the student's group
 * memberships (StudentInClassGroup) are matched to the lessons assigned to the same group
 * (LessonsInGroup), and only memberships whose class period contains the given date are kept. The
 * boolean checks all run a count query and compare the result with zero. GetMarksStat calls
 * ExecForMarksStat twice, once for students per regional lesson and once for filled marks, then
 * subtracts one from the other to get the number of missing marks. The class keeps no state of its
 * own between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.ProverimCom;
using DB.Dao.Interfaces;
using DB.Dao.Objects;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Интерфейс для работы с сущностью предметов
    /// </summary>
    public class LessonDao : BaseDao<Lesson>, ILessonDao
    {
        #region ILessonDao Members

        /// <summary>
        /// возвращает варианты выбора предмета для студента (предметы берем и из ученические группы в классе и из профильных)
        /// </summary>
        /// <param name="studentId">студент</param>
        /// <param name="now">текущая дата</param>
        /// <returns></returns>
        public IList<StudentLesson> GetForStudent(long studentId, DateTime now)
        {
            //по занимаемому классу понимаем, на какие предметы подписан студент
            var lessons = new List<StudentLesson>(session.CreateQuery(@"select new StudentLesson(lig.Lesson.Id, lig.Lesson.LessonType, lig.Lesson.Subject.Text, lig.Lesson.SubjectHours.HoursFederal, 
                        lig.Lesson.SubjectHours.HoursRegional, lig.Lesson.SubjectHours.HoursOu)
                        from StudentInClassGroup as sig, LessonsInGroup as lig 
                        where sig.StudentInClass.Student.Id=:student and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                                              .SetParameter("student", studentId)
                                              .SetParameter("now", now)
                                              .List<StudentLesson>());
            //вытаскиваем отметки для студента
            var lessonIds = lessons.ConvertAll<long>(l => l.Id);

            // Starts empty so that the loop below does nothing when the student has no lessons on
            // that date. The lessons are then returned without marks.
            IList<object[]> marks = new List<object[]>();
            // The mark query runs only when there is at least one lesson id, so the in
            // (:lessonIds) list is never bound empty.
            if (lessonIds.Count > 0)
            {
                // Each row is [lesson id, standard mark type, mark value], in select order. Only
                // marks of the student's own current lessons are read, and rows of the nonstandard
                // type are filtered out in the query.
                marks = session.CreateQuery(@"select m.MarkType.Lesson.Id, m.MarkType.StandardMark, m.Mark from StudentMark m where m.Student.Id = :studentId and m.MarkType.Lesson.Id in (:lessonIds) and m.MarkType.StandardMark <> :nonStandardMark")
                .SetParameter("studentId", studentId)
                .SetParameter("nonStandardMark", StandardMarkType.NonStandard) //не показываем нестандартные отмтки
                .SetParameterList("lessonIds", lessonIds)
                .List<object[]>();
            }
            //связываем предметы с отметками
            foreach (var markInfo in marks)
            {
                // A match always exists because the mark query was limited to ids taken from
                // lessons. Find returns the first match, so if the same lesson came through two
                // groups, only its first entry receives the marks.
                var lesson = lessons.Find(l => l.Id == (long)markInfo[0]);
                var markType = (StandardMarkType)markInfo[1];
                var markValue = (MarkValue)markInfo[2];

                // Marks is keyed by mark type, so a later row for the same lesson and type
                // replaces an earlier one. For example, rows (5, T, a) then (5, T, b) leave the
                // string of b under T.
                lesson.Marks[markType] = markValue.ToStringValue();
            }

            return lessons;
        }

        /// <summary>
        /// Возвращает предметы сформированные для групп, в которых обучаются студенты данного класса
        /// </summary>
        /// <param name="students">Студенты</param>
        /// <param name="now">Дата</param>
        /// <returns>Предметы в группах</returns>
        public IDictionary<long, IList<Lesson>> GetForStudents(IList<Student> students, DateTime now)
        {
            // The ids are collected first so the empty case can return before any query is built.
            var ids = students.Select(student => student.Id).ToList();

            if (ids.Count == 0)
            {
                // An empty dictionary means no lessons for anyone, the same shape a caller gets
                // when no rows match.
                return new Dictionary<long, IList<Lesson>>();
            }

            // Each row is [student id, Lesson entity]. A student in several groups gets every
            // lesson of each group whose period covers now.
            var lessons = session.CreateQuery(@"select sig.StudentInClass.Student.Id, lig.Lesson
                        from StudentInClassGroup as sig, LessonsInGroup as lig 
                        where sig.StudentInClass.Student.Id in (:studentIds) and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                                              .SetParameterList("studentIds", ids)
                                              .SetParameter("now", now)
                                              .List<object[]>();

            // Groups the rows by student id. For example, rows (1, A), (1, B), (2, C) give {1: [A,
            // B], 2: [C]}.
            IDictionary<long, IList<Lesson>> result = new Dictionary<long, IList<Lesson>>();

            foreach (var l in lessons)
            {
                var sid = (long)l[0];
                var lesson = (Lesson)l[1];

                // A student with no matching lessons never gets a key, so callers must expect ids
                // that are missing from the result.
                if (!result.ContainsKey(sid))
                {
                    result[sid] = new List<Lesson>();
                }
                result[sid].Add(lesson);
            }
            return result;
        }

        /// <summary>
        /// Возвращает предметы сформированные для групп, в которых обучаются студенты данного класса
        /// </summary>
        /// <param name="students">Студенты</param>
        /// <param name="now">Дата</param>
        /// <returns>Предметы в группах</returns>
        public IDictionary<long, IList<StudentLesson>> GetForStudentsLite(IList<Student> students, DateTime now)
        {
            // Returns early with an empty dictionary when no students are given, so the query
            // never runs with an empty id list.
            if (students.Count == 0)
            {
                return new Dictionary<long, IList<StudentLesson>>();
            }

            // Reads only the columns StudentLesson needs instead of whole Lesson entities. Each
            // row is [student id, lesson id, lesson type, subject text, federal hours, regional
            // hours, hours ou].
            var lessons = 
                session.CreateQuery(@"select sig.StudentInClass.Student.Id, lig.Lesson.Id, lig.Lesson.LessonType, lig.Lesson.Subject.Text, lig.Lesson.SubjectHours.HoursFederal, 
                        lig.Lesson.SubjectHours.HoursRegional, lig.Lesson.SubjectHours.HoursOu
                        from StudentInClassGroup as sig, LessonsInGroup as lig 
                        where sig.StudentInClass.Student.Id in (:students) and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                       .SetParameterList("students", students.Select(s => s.Id).ToArray())
                       .SetParameter("now", now)
                       .List<object[]>();

            // The capacity is only a starting size. Students with no rows still get no key, as in
            // GetForStudents.
            IDictionary<long, IList<StudentLesson>> result = new Dictionary<long, IList<StudentLesson>>(students.Count);
            foreach (var l in lessons)
            {
                var sid = (long)l[0];
                // The casts follow the select order and assume the hours columns come back as
                // double and the ids as long.
                var lesson = new StudentLesson((long)l[1], (LessonType)l[2], (string)l[3], (double)l[4], (double)l[5], (double)l[6]);
                if (!result.ContainsKey(sid))
                {
                    result[sid] = new List<StudentLesson>();
                }
                result[sid].Add(lesson);
            }
            return result;
        }

        /// <summary>
        /// список предметов, ведущихся в данном классе
        /// </summary>
        /// <param name="schoolClassId">ид класса</param>
        /// <returns></returns>
        public IList<Lesson> GetForClass(long schoolClassId)
        {
            // The fetch joins load hours, groups, subject and teacher in the same query. A lesson
            // can come back once for each of its groups and for each LessonsInGroup row in the
            // class, so Distinct collapses the repeats using the entity's equality. The single
            // positional parameter is the class id, compared with lig.Group.SchoolClass.
            return session.CreateQuery(@"select lig.Lesson from LessonsInGroup lig 
                            left join fetch lig.Lesson.SubjectHours 
                            left join fetch lig.Lesson.Groups g
                            left join fetch lig.Lesson.Subject
                            left join fetch lig.Lesson.Teacher
                        where lig.Group.SchoolClass=?").SetParameter(0, schoolClassId).List<Lesson>().Distinct().ToList();
        }

        /// <summary>
        /// возвращает все предметы в которых студент не имеет отметок заданного типа
        /// </summary>
        /// <param name="studentId">студент</param>
        /// <param name="markType">тип отметок</param>
        /// <param name="now">дата</param>
        /// <returns></returns>
        public IList<string> GetSubjectNamesWithoutMarks(long studentId, StandardMarkType markType, DateTime now)
        {
            // Lists subject texts of the student's current lessons that have positive federal
            // hours and no non-null mark of markType. A subject reached through two groups can
            // appear twice, because nothing removes duplicates.
            return session.CreateQuery(@"select lig.Lesson.Subject.Text
                        from StudentInClassGroup as sig, LessonsInGroup as lig
                        where sig.StudentInClass.Student.Id=:studentId and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate 
                        and lig.Lesson.SubjectHours.HoursFederal > 0  
                        and not exists 
                        (select m.Id from StudentMark m where 
                         m.Student.Id = :studentId and m.MarkType.StandardMark = :markType
                         and m.MarkType.Lesson.Id = lig.Lesson.Id and m.Mark is not null)")
                .SetParameter("studentId", studentId)
                .SetParameter("now", now)
                .SetParameter("markType", markType)
                .List<string>();
        }

        /// <summary>
        /// Подсчитывает, содержит ли указанный предмет отметки
        /// </summary>
        /// <param name="lessonId">Ид предмета</param>
        /// <returns></returns>
        public bool LessonHasMarks(long lessonId)
        {
            // Counting and comparing with zero gives true as soon as any mark type of the lesson
            // has at least one StudentMark, whatever its value.
            return session.CreateQuery(@"select count(sm.Id) from StudentMark sm where sm.MarkType.Lesson.Id=?")
                   .SetInt64(0, lessonId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Подсчитывает, содержит ли учебный план отметки
        /// </summary>
        /// <param name="subjectHoursId">Ид учебного плана</param>
        /// <returns></returns>
        public bool SubjectHoursHasMarks(long subjectHoursId)
        {
            // The same count as LessonHasMarks, over every lesson that uses the given SubjectHours
            // row.
            return session.CreateQuery(@"select count(sm.Id) from StudentMark sm where sm.MarkType.Lesson.SubjectHours.Id=?")
                    .SetInt64(0, subjectHoursId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Подсчитывает, есть ли в учебном плане предметы
        /// </summary>
        /// <param name="subjectHoursId">Ид учебного плана</param>
        /// <returns></returns>
        public bool SubjectHoursHasLessons(long subjectHoursId)
        {
            // True when at least one Lesson points at the given SubjectHours row.
            return session.CreateQuery(@"select count(ls.Id) from Lesson ls where ls.SubjectHours.Id=?")
                    .SetInt64(0, subjectHoursId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Подсчитывает, есть ли предметы в учебном плане
        /// </summary>
        /// <param name="studyPlanId">Ид учебного плана для класса</param>
        /// <returns></returns>
        public bool StudyPlanHasLessons(long studyPlanId)
        {
            // Only whether the count is positive is used. The lessons are reached through
            // SubjectHours rows whose StudyPlan has the given id.
            return session.CreateQuery(@"select count(ls.Id) from StudyPlanForClass spfc, SubjectHours sh, Lesson ls where ls.SubjectHours.Id = sh.Id and sh.StudyPlan.Id = ?")
                    .SetInt64(0, studyPlanId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Подсчитывает, есть ли отметки в учебном плане
        /// </summary>
        /// <param name="studyPlanId">Ид учебного плана для класса</param>
        /// <returns></returns>
        public bool StudyPlanHasMarks(long studyPlanId)
        {
            // Counts marks of lessons whose hours rows belong to the plan, and the result is
            // compared with zero.
            return session.CreateQuery(@"select count(sm.Id) from StudyPlanForClass spfc, SubjectHours sh, Lesson ls, StudentMark sm where sm.MarkType.Lesson.Id = ls.Id and ls.SubjectHours.Id = sh.Id and sh.StudyPlan.Id = ?")
                .SetInt64(0, studyPlanId).UniqueResult<long>() > 0;
        }

        /// <summary>
        /// Получить список предметов для учебного плана класса
        /// </summary>
        /// <param name="studyPlanId">Ид учебного плана класса</param>
        /// <returns></returns>
        public IList<Lesson> GetForStudyPlan(long studyPlanId)
        {
            // Returns every lesson whose SubjectHours row belongs to the given plan, with no date
            // filter.
            return session.CreateQuery(@"select ls from SubjectHours sh, Lesson ls where ls.SubjectHours.Id = sh.Id and sh.StudyPlan.Id = ?")
                   .SetInt64(0, studyPlanId).List<Lesson>();
        }

        /// <summary>
        /// Lessons taught by the worker in the study year whose period contains now. The two
        /// positional parameters are bound in order: worker id first, then date.
        /// </summary>
        public IList<Lesson> GetForWorker(long workerId, DateTime now)
        {
            return session.CreateQuery(@"select l from Lesson l where l.Teacher.Id =? 
                            and ? between l.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.BeginDate 
                                      and l.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.EndDate").SetParameter(0, workerId)
                .SetParameter(1, now)
                .List<Lesson>();
        }

        /// <summary>
        /// Maps each group text to the number of distinct students in that group for the lesson.
        /// Grouping is by text, so two groups with the same text are merged into one entry.
        /// </summary>
        public IDictionary<string, int> GetStudentByGroupCount(long lessonId)
        {
            IList result = session.CreateQuery(@"select lig.Group.Text, count(distinct stc.Student.Id) 
                      from LessonsInGroup lig join lig.Group.StudentInClasses stc
                      where lig.Lesson.Id = ? group by lig.Group.Text")
                                  .SetInt64(0, lessonId)
                                  .List();

            // Because the query groups by text, each key arrives once and Add does not meet a
            // duplicate.
            Dictionary<string, int> data = new Dictionary<string, int>();
            foreach (object[] items in result)
            {
                // Convert.ToInt32 turns the count column into an int, whatever numeric type the
                // driver returns for it.
                data.Add(items[0].ToString(), System.Convert.ToInt32(items[1]));
            }

            return data;
        }

        /// <summary>
        /// Counts students across all the lesson's groups. The distinct keeps a student who is in
        /// two of those groups from being counted twice.
        /// </summary>
        public int GetTotalStudentsCount(long lessonId)
        {
            // The count is read as long and narrowed to int by the cast.
            return (int)session.CreateQuery(@"select count(distinct stc.Student.Id) 
                      from LessonsInGroup lig join lig.Group.StudentInClasses stc
                      where lig.Lesson.Id = ?")
                .SetInt64(0, lessonId)
                .UniqueResult<long>();
        }

        /// <summary>
        /// Counts LessonsInGroup rows, not distinct lessons. It takes the student's current groups
        /// and lessons with positive federal hours that have a mark of markType whose value is in
        /// marks.
        /// </summary>
        public long CountMarks(long studentId, StandardMarkType markType, DateTime now, IList<MarkValue> marks)
        {
            // A lesson linked to two of the student's groups adds two to the count.
            return session.CreateQuery(@"select count(lig.Id)
                        from StudentInClassGroup as sig, LessonsInGroup as lig
                        where sig.StudentInClass.Student.Id=:studentId and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate 
                        and lig.Lesson.SubjectHours.HoursFederal > 0  
                        and exists 
                        (select m.Id from StudentMark m where 
                         m.Student.Id = :studentId and m.MarkType.StandardMark = :markType
                         and m.MarkType.Lesson.Id = lig.Lesson.Id and m.Mark in (:marks))")
                .SetParameter("studentId", studentId)
                .SetParameter("now", now)
                .SetParameter("markType", markType)
                .SetParameterList("marks", marks.ToList())
                .UniqueResult<long>();
        }

        /// <summary>
        /// Same counting as CountMarks with values, but it keeps only regional lessons instead of
        /// filtering on federal hours.
        /// </summary>
        public long CountMarksByLessonType(long studentId, StandardMarkType markType, DateTime now, IList<MarkValue> marks)
        {
            return session.CreateQuery(@"select count(lig.Id)
                        from StudentInClassGroup as sig, LessonsInGroup as lig
                        where sig.StudentInClass.Student.Id=:studentId and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate 
                        and lig.Lesson.LessonType =:lessonType
                        and exists 
                        (select m.Id from StudentMark m where 
                         m.Student.Id = :studentId and m.MarkType.StandardMark = :markType
                         and m.MarkType.Lesson.Id = lig.Lesson.Id and m.Mark in (:marks))")
                .SetParameter("studentId", studentId)
                .SetParameter("now", now)
                .SetParameter("markType", markType)
                .SetParameter("lessonType", LessonType.Regional)
                .SetParameterList("marks", marks.ToList())
                .UniqueResult<long>();
        }

        /// <summary>
        /// Builds per-lesson statistics for regional lessons on the given date: which classes take
        /// the lesson, how many student-group rows it has, and how many of those lack a filled mark
        /// of the given type.
        /// </summary>
        public IList<ProverimComStat> GetMarksStat(StandardMarkType standardMarkType, DateTime date)
        {
            // When the mark type maps to no study period type, ExecForMarksStat leaves out the
            // class filter and all classes are included.
            var standardMarkStudyPeriod = standardMarkType.GetStudyPeriodType();

            // The first query counts student-group memberships per class and regional lesson and
            // needs no extra parameters, so null is passed.
            var lessonInfo = ExecForMarksStat(standardMarkStudyPeriod, date,
                @"select sc.ClassType, sc.Letter, l.Id, s.Text, count(sicg.Id)
from StudentInClassGroup sicg join sicg.Group.SchoolClass sc, LessonsInGroup lig join lig.Lesson l join l.Subject s
where {0}
l.LessonType=:lessonType
and sicg.Group.Id=lig.Group.Id
and :date between sicg.StudentInClass.Period.BeginDate and sicg.StudentInClass.Period.EndDate
group by sc.ClassType, sc.Letter, l.Id, s.Text", null);

            // The second query counts marks of standardMarkType that are not MarkValue.Empty for
            // the same class and lesson combinations.
            var markInfo = ExecForMarksStat(standardMarkStudyPeriod, date,
                @"select sc.ClassType, sc.Letter, l.Id, s.Text, count(sm.Id)
from StudentInClassGroup sicg join sicg.Group.SchoolClass sc, LessonsInGroup lig join lig.Lesson l join l.Subject s, StudentMark sm
where {0}
l.LessonType=:lessonType
and sicg.Group.Id=lig.Group.Id
and :date between sicg.StudentInClass.Period.BeginDate and sicg.StudentInClass.Period.EndDate
and sm.Student=sicg.StudentInClass.Student
and sm.MarkType.Lesson=l
and sm.Mark<>:emptyMark
and sm.MarkType.StandardMark=:markType
group by sc.ClassType, sc.Letter, l.Id, s.Text",
                                       q =>
                                       {
                                           // These two parameters exist only in the mark query, so
                                           // they are bound through the callback after the shared
                                           // ones.
                                           q.SetParameter("markType", standardMarkType);
                                           q.SetParameter("emptyMark", MarkValue.Empty);
                                       });

            foreach (var stat in lessonInfo)
            {
                // Lessons are matched by id alone, because each statistic row already sums all
                // classes of its lesson.
                var markStat = markInfo.FirstOrDefault(t => t.LessonId == stat.LessonId);
                if (markStat == null)
                {
                    // No mark row means every student lacks a mark. For example, 25 students give
                    // EmptyMarks 25.
                    stat.EmptyMarks = stat.StudentCount;
                }
                else
                {
                    // For example, 25 students and 20 filled marks give EmptyMarks 5.
                    stat.EmptyMarks = stat.StudentCount - markStat.StudentCount;
                }
            }
            return lessonInfo;
        }

        /// <summary>
        /// Fills the {0} placeholder, binds the parameters both statistic queries share, lets the
        /// caller bind its own, and then collapses the per-class rows into one ProverimComStat per
        /// lesson.
        /// </summary>
        private IList<ProverimComStat> ExecForMarksStat(StudyPeriodType? classStudyPeriodType, DateTime date, string partHql, Action<NHibernate.IQuery> paramSet)
        {
            // The inserted condition ends with "and" so that the l.LessonType condition after {0}
            // still forms valid HQL. The empty string leaves the where clause starting with that
            // condition.
            var studyPeriodTypeWhereCondition = classStudyPeriodType == null
                                                    ? string.Empty
                                                    : " sc.StudyPeriodType=:studyPeriodType and ";
            var finalHql = string.Format(partHql, studyPeriodTypeWhereCondition);

            var query = session.CreateQuery(finalHql)
                               .SetParameter("lessonType", LessonType.Regional)
                               .SetParameter("date", date);
            // :studyPeriodType exists in the HQL only when the condition was inserted, so it is
            // bound only then.
            if (classStudyPeriodType != null)
            {
                query.SetParameter("studyPeriodType", classStudyPeriodType);
            }

            // paramSet runs last, after the shared parameters, and may be null.
            if (paramSet != null)
            {
                paramSet(query);
            }

            // The query groups by class as well, so rows are grouped again here by lesson id and
            // subject. For example, two rows for one lesson with letters "A" and "B" and counts 12
            // and 13 give Classes with both class texts, separated by ", ", and StudentCount 25.
            return query
                .List<object[]>()
                .GroupBy(t => new
                                  {
                                      LessonId = (long)t[2],
                                      Subject = (string)t[3]
                                  })
                .Select(t => new ProverimComStat()
                              {
                                  LessonId = t.Key.LessonId,
                                  Subject = t.Key.Subject,
                                  Classes =
                                      t.Aggregate(string.Empty,
                                                  (r, n) =>
                                                  string.Format("{0}, {1}{2}", r, ((ClassType)n[0]).GetText(), n[1]))
                                      .TrimStart(new[] { ',', ' ' }),
                                  StudentCount = t.Sum(s => Convert.ToInt32(s[4]))
                              })
                .ToList();
        }

        /// <summary>
        /// Возвращает количество заполненных отметок
        /// </summary>
        /// <param name="studentId">Ид студента</param>
        /// <param name="markType">Стандартный тип отмток</param>
        /// <param name="now">Дата</param>
        /// <returns></returns>
        public long CountMarks(long studentId, StandardMarkType markType, DateTime now)
        {
            // Counts LessonsInGroup rows for the student's current lessons with positive federal
            // hours that have any non-null mark of markType, whatever its value.
            return session.CreateQuery(@"select count(lig.Id)
                        from StudentInClassGroup as sig, LessonsInGroup as lig
                        where sig.StudentInClass.Student.Id=:studentId and lig.Group=sig.Group 
                        and :now between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate 
                        and lig.Lesson.SubjectHours.HoursFederal > 0  
                        and exists 
                        (select m.Id from StudentMark m where 
                         m.Student.Id = :studentId and m.MarkType.StandardMark = :markType
                         and m.MarkType.Lesson.Id = lig.Lesson.Id and m.Mark is not null)")
                .SetParameter("studentId", studentId)
                .SetParameter("now", now)
                .SetParameter("markType", markType)
                .UniqueResult<long>();
        }

        #endregion
    }
}
