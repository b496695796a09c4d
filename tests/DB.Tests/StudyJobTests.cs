/*
 * Tests DAO queries on classes, lessons, groups, profile groups and marks against the shared
 * school fixture. Each test opens a db context and seeds a class through NewClass, where the first
 * listed pupil leaves on Left and the rest stay all year. It adds what else it needs with Save,
 * then calls Flush so the DAOs read rows back from the database. Every class joins the same plan,
 * so assertions that list classes filter to the class types they expect. Counts on
 * SchoolDatabase.Date leave out the pupil who left, while group membership counted without a date
 * keeps them.
 */
using System;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// Study plans, classes, lessons and marks; each test seeds its own class of the shared
    /// school's plan, so counts do not depend on the order of the tests.
    /// </summary>
    public class StudyJobTests : IClassFixture<SchoolDatabase>
    {
        /// <summary>
        /// Falls after the year begins and, as the counts below show, before SchoolDatabase.Date.
        /// On that date a NewClass class has one pupil fewer than it was seeded with; on 10
        /// September it still has them all.
        /// </summary>
        private static readonly DateTime Left = new DateTime(2010, 9, 20);
        private readonly SchoolDatabase db;

        public StudyJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Returns the saved item so building and saving can nest in one expression, as the tests
        /// do when wiring lessons to groups.
        /// </summary>
        private T Save<T>(T item)
        {
            db.Container.SessionFactory.GetCurrentSession().Save(item);
            return item;
        }

        /// <summary>Writes the seeded records and forgets them, so the jobs read them back.</summary>
        private void Flush()
        {
            db.Container.SessionFactory.GetCurrentSession().Flush();
            // Clearing after the flush drops the session's cached objects, so later DAO reads load
            // the rows afresh instead of returning the objects just built.
            db.Container.SessionFactory.GetCurrentSession().Clear();
        }

        /// <summary>A class of the 2010 plan; the first pupil leaves it on 20 September.</summary>
        internal static SchoolClass NewClass(SchoolDatabase db, ClassType type, string letter, params string[] families)
        {
            var session = db.Container.SessionFactory.GetCurrentSession();
            var year = db.StudyYear.Period;
            // The new class takes the study plan of the fixture class, loaded through the class
            // DAO, so every seeded class shares that plan.
            var schoolClass = new SchoolClass { StudyPlan = db.Container.Get<ISchoolClassDao>().Get(db.SchoolClass.Id).StudyPlan, ClassType = type, Letter = letter, Period = year };
            session.Save(schoolClass);
            foreach (var family in families)
            {
                var student = new Student { OuId = db.Ou.Id, Person = new Person(new Fio(family, "Иван", "Иванович")) { BirthDate = new DateTime(1998, 5, 5) } };
                session.Save(student);
                // The check compares names by value, so any later pupil sharing the first pupil's
                // surname also gets the period ending on Left. With no families the class has no
                // pupils.
                var period = family == families[0] ? new Period(year.BeginDate, Left) : year;
                session.Save(new StudentInOu { Student = student, Ou = db.Ou, Period = period, FirstClass = schoolClass, LastClass = schoolClass });
                session.Save(new StudentInClass { Student = student, SchoolClass = schoolClass, Period = period, ClassType = type });
            }
            // Flushed here so DAO queries that follow, such as GetAllByClass in NewLesson, find
            // the new placements.
            session.Flush();
            return schoolClass;
        }

        /// <summary>
        /// Builds an algebra mathematics lesson with 5 federal and 1 regional hours and a teacher,
        /// taught to "1 группа". Every placement GetAllByClass returns joins the group, including
        /// the pupil who left.
        /// </summary>
        private Lesson NewLesson(SchoolClass schoolClass)
        {
            var subject = Save(new Subject { Text = "Математика", GroupSubject = GroupSubject.Алгебра });
            var plan = Save(new StudyPlanForClass { Text = "5 класс", ClassType = schoolClass.ClassType, StudyPlan = schoolClass.StudyPlan });
            var hours = Save(new SubjectHours { GroupSubject = GroupSubject.Алгебра, HoursFederal = 5, HoursRegional = 1, StudyPlan = plan });
            var teacher = Save(new Worker { Person = new Person(new Fio("Учителева", "Мария", "Петровна")), Ou = schoolClass.StudyPlan.Ou });
            var lesson = Save(new Lesson { Subject = subject, SubjectHours = hours, Teacher = teacher });
            var group = Save(new StudentGroup { Text = "1 группа", SchoolClass = schoolClass });
            Save(new LessonsInGroup { Lesson = lesson, Group = group });
            foreach (var placement in db.Container.Get<IStudentDao>().GetAllByClass(schoolClass.Id))
                Save(new StudentInClassGroup { StudentInClass = placement, Group = group });
            return lesson;
        }

        [Fact]
        public void ClassesOfThePlanOnADateTheirSizesAndClassMasters()
        {
            var dao = db.Container.Get<ISchoolClassDao>();
            using (dao.InitializeDbContext())
            {
                var schoolClass = NewClass(db, ClassType._6, "Б", "Сидоров", "Орлов", "Зайцев");
                // The empty class "В" stays tracked by the session, so the shortened period set
                // after NewClass returns is written by the Flush below; it then ends before the
                // fixture date.
                NewClass(db, ClassType._6, "В").Period = new Period(db.StudyYear.Period.BeginDate, Left);
                schoolClass.ClassMaster = Save(new Worker { Person = new Person(new Fio("Классная", "Ольга", "Олеговна")), Ou = schoolClass.StudyPlan.Ou });
                var plan = schoolClass.StudyPlan.Id;
                Flush();

                // Only "Б" is listed because "В" ended on Left, before the query date.
                Assert.Equal(new[] { "Б" }, dao.GetDtoList(plan, SchoolDatabase.Date, ClassType._6).Select(c => c.Letter));
                // Three pupils were seeded and Сидоров left on Left, so 3 − 1 = 2 remain on the
                // date.
                Assert.Equal(2, dao.GetStudentCount(schoolClass.Id, SchoolDatabase.Date));
                // The filter keeps class types up to 6, dropping classes that other tests add to
                // the same plan. The fixture class 5А also has two pupils on the date.
                Assert.Equal(new[] { "5А:2", "6Б:2" }, dao.GetClassListForPad(plan, SchoolDatabase.Date).Where(c => c.SchoolClass.ClassType <= ClassType._6)
                    .Select(c => (int) c.SchoolClass.ClassType + c.SchoolClass.Letter + ":" + c.StudentCount));
                Assert.Equal(new[] { "6Б" }, dao.GetClassesByClassMaster(schoolClass.ClassMaster.Id, plan).Select(c => c.Text));
                // 5А has no class master, so its family prints empty, giving "5А:2:".
                Assert.Equal(new[] { "5А:2:", "6Б:2:Классная" }, dao.GetSchoolClassListInfo(db.Ou.Id, SchoolDatabase.Date).Where(c => c.Number == "5" || c.Number == "6")
                    .Select(c => c.Number + c.Letter + ":" + c.StudentCount + ":" + c.ClassMasterFio.Family));
                Assert.True(dao.IsWorkerClassMaster(schoolClass.Id, schoolClass.ClassMaster.Id));
                // The worker is class master only of the new class, not of the fixture class.
                Assert.False(dao.IsWorkerClassMaster(db.SchoolClass.Id, schoolClass.ClassMaster.Id));
            }
        }

        [Fact]
        public void SubjectHoursOfTheClassPlanAndLessonsOfTheClassWithTheirGroups()
        {
            using (db.Container.Get<ILessonDao>().InitializeDbContext())
            {
                var schoolClass = NewClass(db, ClassType.Class8, "Г", "Сидоров", "Орлов", "Зайцев");
                var lesson = NewLesson(schoolClass);
                var plan = lesson.SubjectHours.StudyPlan;
                // Adds two more lessons of the same subject and hours, one with no teacher and one
                // taught by Антонова, each with its own "2 группа".
                foreach (var teacher in new[] { null, Save(new Worker { Person = new Person(new Fio("Антонова", "Анна", "Ивановна")), Ou = schoolClass.StudyPlan.Ou }) })
                    Save(new LessonsInGroup { Lesson = Save(new Lesson { Subject = lesson.Subject, SubjectHours = lesson.SubjectHours, Teacher = teacher }), Group = Save(new StudentGroup { Text = "2 группа", SchoolClass = schoolClass }) });
                Flush();

                // The class plan has one hours entry: 5 federal + 1 regional = 6.
                Assert.Equal(new[] { 6.0 }, db.Container.Get<IStudyPlanForClassDao>().GetSubjHoursList(plan.Id).Select(h => h.HoursFederal + h.HoursRegional));
                Assert.Equal(5, db.Container.Get<ISubjectHoursDao>().GetFederalHours(plan.Id, GroupSubject.Алгебра));
                // Distinct is needed because the class now has three lessons of the same subject.
                Assert.Equal(new[] { "Математика" }, db.Container.Get<ILessonDao>().GetForClass(schoolClass.Id).Select(l => l.Subject.Text).Distinct());
                // The group count is not tied to a date, so all three placements count, including
                // Сидоров who left.
                Assert.Equal(3, db.Container.Get<ILessonDao>().GetStudentByGroupCount(lesson.Id)["1 группа"]);
                // On the fixture date the same group has 3 − 1 = 2 pupils.
                Assert.Equal(2, db.Container.Get<IStudentGroupDao>().GetStudentCount(db.Container.Get<ILessonDao>().Get(lesson.Id).Groups.Single().Id, SchoolDatabase.Date));
                // All three lessons of the subject come back, in the order asserted; the lesson
                // without a teacher maps to "-".
                Assert.Equal(new[] { "Антонова", "Учителева", "-" }, db.Container.Get<IOuDao>().GetLessonsForSubject(lesson.Subject.Id, schoolClass.StudyPlan.Id, SchoolDatabase.Date)
                    .Select(l => l.Teacher == null ? "-" : l.Teacher.Fio.Family));
            }
        }

        [Fact]
        public void ProfileGroupsAndTheirMembersOnADate()
        {
            using (db.Container.Get<IProfileGroupDao>().InitializeDbContext())
            {
                var schoolClass = NewClass(db, ClassType.Class10, "А", "Сидоров", "Орлов");
                var group = Save(new ProfileGroup { StudyPlanId = schoolClass.StudyPlan.Id, ClassType = ClassType.Class10, Text = "Физмат" });
                foreach (var placement in db.Container.Get<IStudentDao>().GetAllByClass(schoolClass.Id))
                    Save(new StudentInProfile { StudentInClassId = placement.Id, ProfileGroupId = group.Id });
                Flush();

                // Only Орлов remains on the date, so the group's member count is 1.
                Assert.Equal(1L, db.Container.Get<IProfileGroupDao>().GetAll(schoolClass.StudyPlan.Id, SchoolDatabase.Date).Single().Count);
                Assert.Equal(new[] { "Орлов" }, db.Container.Get<IStudentInProfileDao>().GetForProfileGroup(group.Id, SchoolDatabase.Date).Select(s => s.StudentInClass.Student.Person.Fio.Family));
                // On 10 September, before Left, both pupils are still members.
                Assert.Equal(2, db.Container.Get<IStudentInProfileDao>().GetForProfileGroup(group.Id, new DateTime(2010, 9, 10)).Count);
            }
        }

        [Fact]
        public void StandardMarksOfAPupilInALesson()
        {
            using (db.Container.Get<IStudentMarkDao>().InitializeDbContext())
            {
                var schoolClass = NewClass(db, ClassType.Class7, "Д", "Сидоров", "Орлов");
                var lesson = NewLesson(schoolClass);
                // On the fixture date only Орлов is in the class, so Single picks him.
                var student = db.Container.Get<IStudentDao>().GetByClass(schoolClass.Id, SchoolDatabase.Date).Single();
                var quarter = Save(new MarkType { StandardMark = StandardMarkType.FirstQuarter, Description = "1 четверть", Lesson = lesson });
                Save(new StudentMark { Student = student, MarkType = quarter, Mark = MarkValue.Four });
                Save(new StudentMark { Student = student, MarkType = Save(new MarkType { StandardMark = StandardMarkType.Year, Lesson = lesson }), Mark = MarkValue.Five });
                Flush();

                // The marks come back keyed by standard mark type, so the quarter and year marks
                // are looked up by their type.
                var marks = db.Container.Get<IStudentMarkDao>().GetStandartMarks(student.Id, lesson.Id);
                Assert.Equal(new[] { MarkValue.Four, MarkValue.Five }, new[] { marks[StandardMarkType.FirstQuarter].Mark, marks[StandardMarkType.Year].Mark });
            }
        }
    }
}
