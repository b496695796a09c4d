/*
 * Checks that one school server's data can be copied out of the shared fixture database into a
 * database of its own, either written to a file or returned as bytes. It also checks that a full
 * backup restores into a working copy. Each result is opened in a separate Container and queried
 * through the same DAO interfaces as the source. The first test adds rows of a second school
 * before its extraction and removes them afterwards.
 */
using System.Collections.Generic;
using System.IO;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Extract;
using DB.Objects;
using NHibernate;
using NHibernate.Linq;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// xUnit builds one SchoolDatabase for the class and shares it among its tests, so rows one
    /// test leaves behind are seen by the others.
    /// </summary>
    public class ExtractTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ExtractTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void ExtractsTheSchoolServerIntoADatabaseOfItsOwn()
        {
            // Seeding comes first so the extraction has rows it must leave out (the second
            // school's class and pupil) and rows it must keep (a mark on the first school's
            // lesson).
            var seeded = SeedASecondSchoolAndAMark();
            var file = new FileInfo(Path.Combine(Path.GetDirectoryName(ContainerTests.NewDatabaseFile()), "extract.fdb"));

            // With false as the last argument the extractor writes the given file; the bytes
            // variant below passes true and finds no file written.
            db.Container.Get<IDatabaseExtractor>().ExtractToFile(db.School.Id, file, false);
            // Rows are deleted newest first, so rows that point at others, such as the mark and
            // the placement, go before what they reference.
            using (db.Container.Get<IOuDao>().InitializeDbContext())
                foreach (var row in Enumerable.Reverse(seeded))
                    db.Container.SessionFactory.GetCurrentSession().Delete(row);

            using (var extracted = new Container(file.FullName))
            using (extracted.Get<IOuDao>().InitializeDbContext())
            {
                // Only the first school comes across, and the server's id becomes the database
                // owner id, with the owner's private key present.
                Assert.Equal(new[] { "СОШ 1" }, extracted.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
                Assert.Equal(db.School.Id, extracted.Get<IApplicationServerDao>().GetDbOwnerId());
                Assert.NotNull(extracted.Get<ISecurityKeyDao>().GetDbOwnerSecurityKey().PrivateKey);
                // Сидоров of the second school is absent, so only the fixture's two pupils are
                // copied.
                Assert.Equal(new[] { "Иванова", "Петров" }, extracted.Get<IStudentDao>().GetAll().Select(s => s.Person.Fio.Family).OrderBy(f => f));
                var session = extracted.SessionFactory.GetCurrentSession();
                // Counts are paired with table names by position: the other school's class 5Б is
                // left out, leaving one class, while the seeded lesson and mark are kept.
                Assert.Equal(new[] { 1L, 2, 2, 1, 1, 1 }, new[] { "SCHOOL_CLASS", "STUDENT_IN_OU", "STUDENT_IN_CLASS", "ENTER_NEW_ORDER", "LESSON", "STUDENT_MARK" }
                    .Select(table => session.CreateSQLQuery("select count(*) from " + table).UniqueResult<long>()));
                // The year saved here gets the owner id times 1000000000 plus 1; a school id of 3
                // would give 3000000001.
                var year = new StudyYear { YearNumber = 2011 };
                extracted.Get<IStudyYearDao>().Save(year);
                Assert.Equal(db.School.Id * 1000000000 + 1, year.Id);
            }
        }

        /// <summary>
        /// A second school server with its school, class 5Б and a pupil placed in it, and a lesson
        /// of 5А with a mark of one of its pupils; the rows in save order, for the test to delete
        /// once extracted, since the other test here reads every school.
        /// </summary>
        private List<object> SeedASecondSchoolAndAMark()
        {
            // Everything runs in one db context so all the saves share the current session.
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                var server = new SchoolAppServer { Code = "S2", Name = "Школа 2", Parent = db.School.Parent };
                var ou = new Ou { OuName = "Средняя школа № 2", OuShortName = "СОШ 2", IsActive = true, ApplicationServer = server };
                var plan = new StudyPlan { Ou = ou, StudyYear = db.StudyYear };
                var otherClass = new SchoolClass { StudyPlan = plan, ClassType = ClassType._5, Letter = "Б", Period = db.SchoolClass.Period };
                var rows = new List<object> { server, ou, plan, otherClass };
                // These four are saved before the rest is built, because the pupil copies ou.Id as
                // a plain value, which must be set by then.
                rows.ForEach(row => session.Save(row));
                var pupil = new Student { OuId = ou.Id, Person = new Person(new Fio("Сидоров", "Иван", "Иванович")) };
                var lesson = new Lesson();
                var group = new StudentGroup { SchoolClass = db.SchoolClass };
                var markType = new MarkType { Lesson = lesson };
                var more = new List<object>
                    { pupil, new StudentInClass { Student = pupil, SchoolClass = otherClass, Period = db.SchoolClass.Period },
                      lesson, group, new LessonsInGroup { Lesson = lesson, Group = group }, markType,
                      new StudentMark { MarkType = markType, Student = session.Query<Student>().First(s => s.OuId == db.Ou.Id), Mark = MarkValue.Five } };
                more.ForEach(row => session.Save(row));
                // Save order is kept so the caller can delete in reverse.
                return rows.Concat(more).ToList();
            }
        }

        [Fact]
        public void ExtractsTheSchoolServerAsTheBytesOfItsDatabase()
        {
            var file = new FileInfo(Path.Combine(Path.GetDirectoryName(ContainerTests.NewDatabaseFile()), "extract.fdb"));
            var result = new TaskAsyncResult { Progress = new EmptyProgress() };

            // The result is read right after this call, so the test relies on FinalResult being
            // filled by the time the call returns.
            db.Container.Get<IDatabaseExtractor>().ExtractToFileAsync(db.School.Id, file, result, true);

            Assert.False(file.Exists);
            // The bytes are written out here so the same Container check as in the first test can
            // open them.
            File.WriteAllBytes(file.FullName, (byte[]) result.FinalResult);
            using (var extracted = new Container(file.FullName))
            using (extracted.Get<IOuDao>().InitializeDbContext())
                Assert.Equal(new[] { "СОШ 1" }, extracted.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
        }

        [Fact]
        public void BacksTheDatabaseUpEncryptedAndRestoresIt()
        {
            var extractor = db.Container.Get<FbDatabaseExtractor>();
            var result = new TaskAsyncResult { Progress = new EmptyProgress() };
            // The id of the prepared backup comes back in FinalResult.
            extractor.PrepareDbBackupAsync(result);
            var backupId = (string) result.FinalResult;
            var backup = extractor.ReadInfo(backupId, -1);
            // A second read gives nothing, so ReadInfo hands out the backup content once.
            Assert.Empty(extractor.ReadInfo(backupId, -1));

            // Restoring takes two steps: the backup bytes go into the stream PrepareDbFromBackup
            // opens, then InnerMakeDbFromBackup builds a database and returns what Container opens
            // as its database file.
            var info = extractor.PrepareDbFromBackup();
            info.Stream.Write(backup, 0, backup.Length);
            var restored = extractor.InnerMakeDbFromBackup(info);

            using (var copy = new Container(restored))
            using (copy.Get<IOuDao>().InitializeDbContext())
            {
                Assert.Equal(new[] { "СОШ 1" }, copy.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
                // Class membership on the fixture date survives the round trip, not just the list
                // of schools.
                Assert.Equal(new[] { "Иванова", "Петров" }, copy.Get<IStudentDao>().GetByClass(db.SchoolClass.Id, SchoolDatabase.Date).Select(s => s.Person.Fio.Family));
            }
        }
    }
}
