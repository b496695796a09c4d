/*
 * Checks the pupil queries of IStudentDao, IStudentInClassDao and IIntegrationDao against the
 * seeded SchoolDatabase. xUnit builds one SchoolDatabase for this class and hands it to every
 * test, so rows that one test saves stay in the database for the tests that run after it. Each
 * test opens a database context through a DAO's InitializeDbContext and does all its saving and
 * querying inside that using block. The reference date is SchoolDatabase.Date, 2010-10-01, which
 * lies inside the 2010 study year whose fixture placements run to 2011-08-31.
 */
using System;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using Xunit;

namespace DB.Tests
{
    public class PupilJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public PupilJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void PupilsOfAClassOnADateAndSearchByNameAndBirthDate()
        {
            var dao = db.Container.Get<IStudentDao>();
            using (dao.InitializeDbContext())
            {
                // The new class 6А gets two pupils, and the assertions below show that on
                // SchoolDatabase.Date only Кузнецов is still placed in it.
                var schoolClass = StudyJobTests.NewClass(db, ClassType._6, "А", "Сидоров", "Кузнецов");

                // GetByClass keeps only placements open on the given date, while GetAllByClass on
                // the next line counts both placements whatever their dates.
                Assert.Equal(new[] { "Кузнецов" }, dao.GetByClass(schoolClass.Id, SchoolDatabase.Date).Select(s => s.Person.Fio.Family));
                Assert.Equal(2, dao.GetAllByClass(schoolClass.Id).Count);
                // Lowercase fragments still find Кузнецов, so the search does not need the exact
                // case or the whole name. The birth date does matter: a date one day later finds
                // nobody.
                Assert.Equal(new[] { "Кузнецов" }, dao.FindStudents("кузн", "иван", null, new DateTime(1998, 5, 5)).Select(s => s.Person.Fio.Family));
                Assert.Empty(dao.FindStudents("кузн", null, null, new DateTime(1998, 5, 6)));
                // Иванова is a fixture pupil born 1999-03-01 and placed for the 2010 year. She is
                // found on SchoolDatabase.Date but not on 2011-10-01, which is after her placement
                // ends on 2011-08-31. The third call, with null where the first two have an empty
                // string, gives the same answer as the first.
                Assert.True(dao.IsExist("Иванова", "анна", "Ивановна", "", new DateTime(1999, 3, 1), SchoolDatabase.Date));
                Assert.False(dao.IsExist("Иванова", "анна", "Ивановна", "", new DateTime(1999, 3, 1), new DateTime(2011, 10, 1)));
                Assert.True(dao.IsExist("Иванова", "анна", "Ивановна", null, new DateTime(1999, 3, 1), SchoolDatabase.Date));
                // FindStudent is given Петров's id and returns only Иванова from 5А, so the ids
                // passed are left out of the result.
                var petrov = dao.GetByClass(db.SchoolClass.Id, SchoolDatabase.Date).Single(s => s.Person.Fio.Family == "Петров");
                Assert.Equal(new[] { "Иванова" }, db.Container.Get<IIntegrationDao>().FindStudent(ClassType._5, SchoolDatabase.Date, new[] { petrov.Id })
                                                     .Where(v => v.SchoolClassLetter == "А").Select(v => v.Fio.Family));
            }
        }

        [Fact]
        public void PersonalFileNumberGoesToThePlacementOnTheDateOrElseToThePupil()
        {
            var dao = db.Container.Get<IStudentDao>();
            using (dao.InitializeDbContext())
            {
                var student = dao.GetByClass(db.SchoolClass.Id, SchoolDatabase.Date).First();
                var later = new DateTime(2011, 10, 1);
                // Both numbers are set for the same pupil and school. 2011-10-01 is past the end
                // of the fixture placement (2011-08-31), so no placement covers the second date,
                // yet GetLkNumber still returns "В-1" for it.
                dao.SetLkNumber("Л-7", student.Id, SchoolDatabase.Date, db.Ou.Id);
                dao.SetLkNumber("В-1", student.Id, later, db.Ou.Id);

                Assert.Equal("Л-7", dao.GetLkNumber(student.Id, SchoolDatabase.Date, db.Ou.Id));
                Assert.Equal("В-1", dao.GetLkNumber(student.Id, later, db.Ou.Id));
                // The number set for SchoolDatabase.Date is stored on the placement that covers
                // that date, where IStudentInOuDao reads it as PersonalNumber.
                Assert.Equal("Л-7", db.Container.Get<IStudentInOuDao>().Get(student.Id, SchoolDatabase.Date).PersonalNumber);
            }
        }

        [Fact]
        public void PlacementsOpenedAndClosedByOrdersAndTheAlphabetBookRow()
        {
            var dao = db.Container.Get<IStudentInClassDao>();
            using (dao.InitializeDbContext())
            {
                var schoolClass = StudyJobTests.NewClass(db, ClassType.Class7, "Я");
                // Builds an OrderInfo bound to the fixture school and study year; only the number,
                // date and type differ between the two orders.
                var info = new Func<string, DateTime, OrderType, OrderInfo>((number, date, type) => new OrderInfo { Number = number, OrderDate = date, OrderType = type, Ou = db.Ou, StudyYear = db.StudyYear });
                var enter = new EnterOldOrder { OrderInfo = info("2", new DateTime(2010, 9, 2), OrderType.EnterOldOrder) };
                var leave = new LeaveOuOrder { OrderInfo = info("3", new DateTime(2010, 9, 20), OrderType.LeaveOuOrder), Reason = "переезд" };
                db.Container.Get<IOrderDao>().Save(enter);
                db.Container.Get<IOrderDao>().Save(leave);
                var student = new Student { NativeLanguage = db.SchoolClass.Language, OuId = db.Ou.Id, Person = new Person(new Fio("Яковлев", "Яков", "Яковлевич")) { Sex = Sex.Male } };
                db.Container.Get<IStudentDao>().Save(student);
                // Both placements use the span between the two order dates, 2010-09-02 to
                // 2010-09-20, with the enter order as OrderIn and the leave order as OrderOut.
                var period = new Period(new DateTime(2010, 9, 2), new DateTime(2010, 9, 20));
                db.Container.Get<IStudentInOuDao>().Save(new StudentInOu { OrderIn = enter, OrderOut = leave, Student = student, Ou = db.Ou, Period = period, FirstClass = schoolClass, LastClass = schoolClass });
                dao.Save(new StudentInClass { OrderIn = enter, OrderOut = leave, Student = student, SchoolClass = schoolClass, Period = period, ClassType = ClassType.Class7 });
                // Flushes the pending inserts, so the rows are written before the DAO queries
                // below run.
                db.Container.SessionFactory.GetCurrentSession().Flush();

                Assert.Equal(student.Id, dao.GetOpenedBy(enter.Id).Single().Student.Id);
                // SchoolClass.Text reads "7Я" for class type Class7 with letter "Я".
                Assert.Equal("7Я", dao.GetClosedBy(leave.Id).Single().SchoolClass.Text);
                Assert.Equal(schoolClass.Id, dao.GetForStudentAndOrderOut(student.Id, leave.Id).SchoolClass.Id);
                // The alphabet book for letter 'Я' holds only Яковлев. It still lists him on
                // SchoolDatabase.Date, after he left on 2010-09-20. The row takes its dates from
                // the placement and its reason from the leave order.
                var row = db.Container.Get<IStudentDao>().GetStudentsForAlphabetBook('Я', db.Ou.Id, SchoolDatabase.Date).Single();
                Assert.Equal(new object[] { "7Я", new DateTime(2010, 9, 2), new DateTime(2010, 9, 20), "переезд" }, new object[] { row.InClass, row.InDate, row.OutDate, row.OutReason });
            }
        }
    }
}
