/*
 * Builds the printed student card for pupils seeded in the shared school fixture and checks its
 * absence rows, subject marks and column titles. NewPupilWithAMark saves a pupil with one
 * second-semester mathematics mark and its absences. Order fills in and saves the order info that
 * a class placement points to. Each test seeds inside one db context and generates the report in a
 * new one, so the generator works from what the earlier context saved.
 */
using System;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DB.Reports.PrintStudentCard;
using DB.Services.Impl;
using Xunit;

namespace DB.Tests
{
    public class StudentCardSlipTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public StudentCardSlipTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>A pupil of the school with a second-semester mark of 2010 and its absences.</summary>
        private Student NewPupilWithAMark(string family)
        {
            var context = db.Container.Get<ContextService>();
            context.Now = SchoolDatabase.Date;
            context.OuId = db.Ou.Id;
            var student = new Student { OuId = db.Ou.Id, Person = new Person(new Fio(family, "Олег", "Ильич")) };
            var session = db.Container.SessionFactory.GetCurrentSession();
            db.Container.Get<IStudentDao>().Save(student);
            // The plan is loaded by id from the fixture class's study plan, so the mark hangs off
            // a fifth-class plan of the school's own study plan.
            var plan = new StudyPlanForClass { StudyPlan = db.Container.Get<IStudyPlanDao>().Get(db.SchoolClass.StudyPlan.Id), ClassType = ClassType._5 };
            var subject = new Subject { Text = "Математика" };
            var lesson = new Lesson { Subject = subject, SubjectHours = new SubjectHours { StudyPlan = plan } };
            var markType = new MarkType { Lesson = lesson, StandardMark = StandardMarkType.Semester2 };
            // Saved so that each object comes after the ones it refers to: hours after plan,
            // lesson after subject and hours, mark type after lesson.
            foreach (var o in new object[] { plan, lesson.SubjectHours, subject, lesson, markType })
                session.Save(o);
            // The absences add up to 3 + 2 + 5 = 10, the figure the card prints; MarkValue.Five
            // prints as "5".
            session.Save(new StudentMark { Student = student, MarkType = markType, Mark = MarkValue.Five, AbsenceSickness = 3, AbsenceWithReason = 2, AbsenceWithoutReason = 5 });
            return student;
        }

        /// <summary>
        /// Gives the order an info record numbered with the order type's name, dated as given, tied
        /// to the fixture school and year, then saves it and returns it so it can be built inline.
        /// </summary>
        private T Order<T>(T order, OrderType type, DateTime? date) where T : BaseOrder
        {
            order.OrderInfo = new OrderInfo { Number = type.ToString(), OrderDate = date, OrderType = type, Ou = db.Ou, StudyYear = db.StudyYear };
            db.Container.Get<IOrderDao>().Save(order);
            return order;
        }

        [Fact]
        public void CardOfAPupilWithMarksAndNoExitOrderPrints()
        {
            Student student;
            using (db.Container.Get<IOuDao>().InitializeDbContext())
                student = NewPupilWithAMark("Козлов");
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var report = db.Container.Get<PrintStudentCardReportGenerator>().Generate(student.Id);
                // The first absence row shows the total 10. The third row holds the leaving status
                // and stays empty while the pupil has no exit order.
                Assert.Equal(new[] { "10" }, report.Absence[0].Marks);
                Assert.Equal(new[] { "" }, report.Absence[2].Marks);
                Assert.Equal("5", report.Marks.Single(m => m.Subject == "Математика").Marks[0]);
            }
            // An imported year without schools has no class to name in its column title.
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                // The pupil is reloaded in a fresh context and given imported marks for one year,
                // 2008, with an empty school list.
                student = db.Container.Get<IStudentDao>().Get(student.Id);
                student.XmlProperties = new XmlProperties();
                student.XmlProperties.SetMarks(new[] { new Contracts.DTO.MigrationMessages.Xml.StudentXmlMarkYear { StudyYearNumber = 2008, OUs = new System.Collections.Generic.List<Contracts.DTO.MigrationMessages.Xml.StudentXmlMarkOu>() } });
                db.Container.Get<IStudentDao>().Save(student);
            }
            using (db.Container.Get<IOuDao>().InitializeDbContext())
                Assert.Contains("2008/2009\n\n", db.Container.Get<PrintStudentCardReportGenerator>().Generate(student.Id).TabelTitles);
        }

        [Fact]
        public void CardOfAPupilPromotedToTheNextClassSaysMoved()
        {
            Student student;
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                student = NewPupilWithAMark("Зайцев");
                // The pupil is placed in the fixture class with an entry order dated at the year's
                // start and a move-to-next-class order at its end; both orders are saved through
                // Order before the placement.
                db.Container.Get<IStudentInClassDao>().Save(new StudentInClass { Student = student, SchoolClass = db.SchoolClass, Period = db.StudyYear.Period, ClassType = ClassType._5,
                    OrderIn = Order(new EnterNewOrder(), OrderType.EnterOldOrder, db.StudyYear.Period.BeginDate),
                    OrderOut = Order(new MoveToNextClassOrder(), OrderType.StudentMovingNext, db.StudyYear.Period.EndDate) });
            }
            using (db.Container.Get<IOuDao>().InitializeDbContext())
                Assert.Equal(new[] { "переведен" }, db.Container.Get<PrintStudentCardReportGenerator>().Generate(student.Id).Absence[2].Marks);
        }
    }
}
