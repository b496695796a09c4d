/*
 * Tests the crypto, string and converter services that the Container hands out, using the
 * SchoolDatabase fixture for keys, tests, jobs and pupils. The crypto test encrypts with the owner
 * server's key inside a database context, then runs the backup stream outside it. The converter
 * tests save entities and convert them to DTOs. For a test entity, they also copy a changed DTO
 * back and reload it after a flush and clear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services.Interfaces;
using Xunit;

namespace DB.Tests
{
    public class ServiceJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ServiceJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void EncryptsForTheServersKeyAndUnderTheSharedKeyAndDecryptsBack()
        {
            var crypto = db.Container.Get<ICryptoService>();
            var data = Encoding.UTF8.GetBytes("личное дело");
            using (db.Container.Get<ISecurityKeyDao>().InitializeDbContext())
            {
                // Generates a key into the owner's SecurityKey record and saves it, then encrypts
                // for the owner school server's id.
                var key = db.Container.Get<ISecurityKeyDao>().GetDbOwnerSecurityKey();
                crypto.GenerateKey(key);
                crypto.Save(key);
                var encrypted = crypto.Encrypt(data, db.School.Id);

                // IsCrypted tells the encrypted bytes from plain ones, and Decrypt returns the
                // original bytes without being given a server id.
                Assert.True(crypto.IsCrypted(encrypted));
                Assert.False(crypto.IsCrypted(data));
                Assert.Equal(data, crypto.Decrypt(encrypted));
            }

            var stream = new MemoryStream();
            // true opens the stream for writing encrypted output; the using block closes it before
            // the bytes are read.
            using (var encrypt = crypto.GetCryptoStreamForBackup(stream, true))
                encrypt.Write(data, 0, data.Length);
            var backup = stream.ToArray();
            // Skips the first 16 bytes of the backup and checks that the plain text does not
            // appear in the bytes after them.
            Assert.NotEqual(data, backup.Skip(16).Take(data.Length));
            var decrypted = new MemoryStream();
            // false opens the stream for reading the backup back into plain bytes.
            using (var decrypt = crypto.GetCryptoStreamForBackup(new MemoryStream(backup), false))
                decrypt.CopyTo(decrypted);
            Assert.Equal(data, decrypted.ToArray());
        }

        [Fact]
        public void StringAndConverterFormsTheReportsUse()
        {
            var strings = db.Container.Get<IStringService>();
            var address = new Address { PostIndex = "662170", Region = "Красноярский край", SettlementType = "с", Settlement = "Малый Улуй",
                                        StreetType = "ул", Street = "Лесная", House = "5", Flat = "2" };
            // The person form has no postal code, while the organisation form puts it first. In
            // both, the house and flat get the prefixes "д." and "кв.".
            Assert.Equal("Красноярский край, с Малый Улуй, ул Лесная, д. 5, кв. 2", strings.ToPersonAddressString(address));
            Assert.Equal("662170, Красноярский край, с Малый Улуй, ул Лесная, д. 5, кв. 2", strings.ToOrgAddressString(address));
            // A full name is joined by spaces in family, name, patronymic order, and true becomes
            // "Да".
            Assert.Equal(new[] { "Петров Пётр Петрович", "Да" }, new[] { strings.ToString(new Fio("Петров", "Пётр", "Петрович")), strings.ToString(true) });

            // The document is built from seria, number, a date, issuer and type. The DTO keeps the
            // seria, number, issuer and type.
            var document = db.Container.Get<IConverterService>().ToDtoDocument(new StudentDocument("04 05", "123456", new DateTime(2013, 3, 1), "ОВД", DocumentType.Passport));
            Assert.Equal(new object[] { DocumentType.Passport, "04 05", "123456", "ОВД" }, new object[] { document.DocumentType, document.Seria, document.Number, document.GivenBy });
        }

        [Fact]
        public void ConvertsATestAndAJobAndCopiesAChangedTestBack()
        {
            var converter = db.Container.Get<IConverterService>();
            using (db.Container.Get<ITestDao>().InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                // Only math is tied to the current study year; physics has no year.
                EgeSubject math = new EgeSubject { Text = "Математика", EgeNumber = 2, Year = db.StudyYear }, physics = new EgeSubject { Text = "Физика", EgeNumber = 3 };
                session.Save(math);
                session.Save(physics);
                var test = new Test { Code = "ЕГЭ-11", Text = "Единый экзамен", ParticipantsType = TestParticipantsType.Class11, Organizer = db.Region,
                                      Period = new Period(new DateTime(2011, 5, 20), new DateTime(2011, 6, 20)), Subjects = new List<EgeSubject> { math } };
                db.Container.Get<ITestDao>().Save(test);

                var dto = converter.ToDto(test);
                // The DTO carries the organizer as an id and keeps the period's end date.
                Assert.Equal(new object[] { test.Id, "ЕГЭ-11", "Единый экзамен", TestParticipantsType.Class11, db.Region.Id, new DateTime(2011, 6, 20) },
                             new object[] { dto.Id, dto.Code, dto.Text, dto.ParticipantsType, dto.OrganizerId, dto.Period.EndDate });
                Assert.Equal(new object[] { math.Id, "Математика", 2, db.StudyYear.Id }, new object[] { dto.Subjects.Single().Id, dto.Subjects[0].Text, dto.Subjects[0].EgeNumber, dto.Subjects[0].YearId });
                // The director job is read by its inner id value and converted.
                var job = converter.ToDto(db.Container.Get<IJobDao>().Get(Job.InnerIdValue.Director));
                Assert.Equal(new object[] { Job.InnerIdValue.Director, "Директор", JobGroupType.Director, JobPost.Director }, new object[] { job.Id, job.PositionName, job.JobGroup, job.JobPost });

                // The code, participants, organizer, end date and subjects change on the DTO; Text
                // stays as it is.
                dto.Code = "ГИА-9";
                dto.ParticipantsType = TestParticipantsType.Class9;
                dto.OrganizerId = db.School.Id;
                dto.Period.EndDate = new DateTime(2011, 6, 30);
                dto.Subjects = new List<Contracts.DTO.Orders.DtoEgeSubject> { converter.ToDto(physics) };
                converter.UpdateFromDto(test, dto);
                // Flush writes the changes and Clear empties the session, so the Get below reloads
                // the test from the database instead of returning the object held in the session.
                session.Flush();
                session.Clear();
                var saved = db.Container.Get<ITestDao>().Get(test.Id);
                // The saved test keeps the old Text and has physics as its only subject, so
                // UpdateFromDto replaced the subject list.
                Assert.Equal(new object[] { "ГИА-9", "Единый экзамен", TestParticipantsType.Class9, db.School.Id, new DateTime(2011, 6, 30), "Физика" },
                             new object[] { saved.Code, saved.Text, saved.ParticipantsType, saved.Organizer.Id, saved.Period.EndDate, saved.Subjects.Single().Text });
            }
        }

        /// <summary>Сидоров leaves the class on 20 September, before SchoolDatabase.Date.</summary>
        [Fact]
        public void DatedConversionsTakeThePupilsOfTheGroupAndTheClassOnTheDate()
        {
            var converter = db.Container.Get<IConverterService>();
            using (db.Container.Get<IStudentGroupDao>().InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                // New class 7Ю with two pupils. Their placements, read by GetAllByClass whatever
                // their dates, all join group "2 группа".
                var schoolClass = StudyJobTests.NewClass(db, ClassType.Class7, "Ю", "Сидоров", "Орлов");
                var group = new StudentGroup { Text = "2 группа", SchoolClass = schoolClass };
                session.Save(group);
                foreach (var placement in db.Container.Get<IStudentDao>().GetAllByClass(schoolClass.Id))
                    session.Save(new StudentInClassGroup { StudentInClass = placement, Group = group });
                // After the flush and clear, the group is read again so its StudentInClasses come
                // from the saved links.
                session.Flush();
                session.Clear();
                group = db.Container.Get<IStudentGroupDao>().Get(group.Id);
                var left = group.StudentInClasses.Single(p => p.Student.Person.Fio.Family == "Сидоров").Student;

                // On SchoolDatabase.Date the lesson list drops Сидоров, while the group's full
                // list on the next line keeps both pupils.
                Assert.Equal(new[] { "Орлов" }, converter.ToDtoStudentInLesson(group, SchoolDatabase.Date).Select(p => p.Fio.Family));
                Assert.Equal(new[] { "Орлов", "Сидоров" }, converter.ToDtoStudentGroupWithStudents(group).StudentInClasses.Select(p => p.Fio.Family).OrderBy(f => f));
                // On 2010-09-10 Сидоров is still in 7Ю, so the DTO names that class. On
                // SchoolDatabase.Date the class id is null and the class text is empty.
                var before = converter.ToDtoOrderStudent(left, new DateTime(2010, 9, 10));
                Assert.Equal(new object[] { left.Id, "Сидоров", schoolClass.Id, "7Ю" }, new object[] { before.Id, before.Fio.Family, before.SchoolClassId, before.SchoolClass });
                var after = converter.ToDtoOrderStudent(left, SchoolDatabase.Date);
                Assert.Equal(new object[] { "Сидоров", null, "" }, new object[] { after.Fio.Family, after.SchoolClassId, after.SchoolClass });
            }
        }
    }
}
