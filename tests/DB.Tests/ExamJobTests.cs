using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class ExamJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ExamJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// A class 9 (Сидоров left before SchoolDatabase.Date, Орлов with a passport) and a test
        /// of two subjects; participants are added, removed and marked through the DAO.
        /// </summary>
        [Fact]
        public void ParticipantsOfATestAndASubjectAddedRemovedAndMarkedWithTheirDocuments()
        {
            var dao = db.Container.Get<ITestParticipantDao>();
            using (dao.InitializeDbContext())
            {
                // This is the session bound by InitializeDbContext above; saves through it and
                // through the DAOs share one unit of work.
                var session = db.Container.SessionFactory.GetCurrentSession();
                var schoolClass = StudyJobTests.NewClass(db, ClassType.Class9, "Э", "Сидоров", "Орлов");
                // Keyed by family name, so ToDictionary throws if two pupils of the class share
                // one.
                var placements = db.Container.Get<IStudentDao>().GetAllByClass(schoolClass.Id).ToDictionary(p => p.Student.Person.Fio.Family);
                // Only Орлов has a passport; its series and number are looked up again below.
                placements["Орлов"].Student.Documents = new Dictionary<DocumentType, StudentDocument>
                    { { DocumentType.Passport, new StudentDocument("04 05", "123456", null, null, DocumentType.Passport) } };
                EgeSubject math = new EgeSubject { Text = "Математика" }, russian = new EgeSubject { Text = "Русский язык" };
                session.Save(math);
                session.Save(russian);
                var test = new Test { Text = "ГИА", ParticipantsType = TestParticipantsType.Class9, Organizer = db.Region,
                                      Period = new Period(new DateTime(2011, 5, 20), new DateTime(2011, 6, 20)), Subjects = new List<EgeSubject> { math, russian } };
                db.Container.Get<ITestDao>().Save(test);
                // Flushed so the DAO queries below see the test and its subjects.
                session.Flush();

                // Сидоров is not listed because he left before SchoolDatabase.Date.
                Assert.Equal(new[] { "Орлов" }, dao.GetParticipants(TestParticipantsType.Class9, SchoolDatabase.Date).Select(p => p.Fio.Family));
                // Орлов joins the whole test and then leaves the Russian subject only. The asserts
                // below expect him in mathematics and nobody in Russian.
                dao.AddToTest(test.Id, placements["Орлов"].Id);
                dao.AddToTestSubject(test.Id, math.Id, placements["Сидоров"].Id);
                dao.RemoveFromTestSubject(test.Id, russian.Id, placements["Орлов"].Id);
                dao.GetTestParticipant(test.Id, math.Id, placements["Орлов"].Id).Mark5 = 5;
                // Flushed so the additions, the removal and the mark reach the queries below.
                session.Flush();

                Assert.Equal(new[] { "Орлов", "Сидоров" }, dao.GetTestParticipants(test.Id, math.Id).Select(p => p.Fio.Family).OrderBy(f => f));
                Assert.Empty(dao.GetTestParticipants(test.Id, russian.Id));
                var marked = dao.GetTestMarks(test.Id, math.Id).Single(m => m.Mark5 == 5);
                Assert.Equal(new[] { "Орлов", "04 05", "123456" }, new[] { marked.Fio.Family, marked.DocumentSeria, marked.DocumentNumber });
                Assert.Equal(placements["Орлов"].Id, dao.GetTestParticipant(test.Id, math.Id, "04 05", "123456").StudentInClass.Id);
                Assert.True(db.Container.Get<ITestDao>().CheckParticipantInSubject(test.Id, russian.Id));
            }
        }
    }
}
