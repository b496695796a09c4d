/*
 * Checks three DAO reads on the shared school fixture: the mark types a lesson has for a study
 * period, the order numbers in a pupil's education history, and which year a test falls on.
 */
using System;
using System.Linq;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Dao.Toolkit;
using DB.Objects;
using NHibernate.Linq;
using Xunit;

namespace DB.Tests
{
    public class MarkSlipTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public MarkSlipTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void MarkTypesOfAPeriodAreThoseOfTheLessonOnly()
        {
            var dao = db.Container.Get<IMarkTypeDao>();
            using (dao.InitializeDbContext())
            {
                var lesson = new Lesson();
                var other = new Lesson();
                db.Container.Get<ILessonDao>().Save(lesson);
                db.Container.Get<ILessonDao>().Save(other);
                dao.Save(new MarkType { Lesson = lesson, StandardMark = StandardMarkType.Year, Description = "Годовая" });
                var session = db.Container.SessionFactory.GetCurrentSession();
                // Flushed so both lessons exist in the database before the raw SQL refers to one
                // of them.
                session.Flush();
                // Inserted by SQL outside the session, so the DAO's query, not the session's
                // cache, has to leave this other lesson's row out.
                session.CreateSQLQuery("insert into MARK_TYPE (ID, VERSION, LESSON_ID, DESCRIPTION) values (gen_id(HIBERNATE_SEQUENCE, 1), 1, :id, 'Зачёт')")
                    .SetParameter("id", other.Id).ExecuteUpdate();

                var types = dao.GetForStudyPeriod(StudyPeriodType.Semester, lesson);
                // The eight come from the DAO for a semester; the other lesson's Зачёт row must
                // not add to them.
                Assert.Equal(8, types.Count);
                Assert.All(types, t => Assert.Same(lesson, t.Lesson));
                Assert.Equal("Годовая", types.Single(t => t.StandardMark == StandardMarkType.Year).Description);
            }
        }

        [Fact]
        public void EduHistoryShowsTheOrderNumbersOfThePlacement()
        {
            var dao = db.Container.Get<IStudentMarkDao>();
            using (dao.InitializeDbContext())
            {
                var student = db.Container.Get<IStudentDao>().GetByClass(db.SchoolClass.Id, SchoolDatabase.Date).First();
                var history = dao.GetStudentEduHistory(student.Id).Classes.Single();
                // The fixture's placement order is numbered 1, and nothing has moved the pupil
                // out.
                Assert.Equal("1", history.OrderIn);
                Assert.Null(history.OrderOut);
            }
        }

        [Fact]
        public void ATestEndingAtTheFirstMidnightIsOnThatYear()
        {
            var dao = db.Container.Get<ITestDao>();
            using (dao.InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                session.Save(new Test { Code = "EGE", Period = new Contracts.DTO.Components.Period(new DateTime(2010, 12, 1), new DateTime(2011, 1, 1)) });
                session.Flush();
                // The period ends exactly at the midnight that opens 2011, and it is expected
                // under 2011 and not under 2010.
                Assert.Equal(1, session.Query<Test>().OnYear(2011).Count());
                Assert.Equal(0, session.Query<Test>().OnYear(2010).Count());
            }
        }
    }
}
