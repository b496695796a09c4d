/*
 * Checks IOrderDao queries on the shared fixture: orders of a pupil and of a worker, order-number
 * allocation within a calendar year, and how annulled and cancelled orders are filtered. Save
 * attaches the OrderInfo and saves each order. The number and filter tests put their orders in a
 * newly saved school, so orders from other tests don't change their results.
 */
using System;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DB.Objects.Orders.WorkerOrders;
using Xunit;

namespace DB.Tests
{
    public class OrderJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public OrderJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>Saves the order with its info for the school (a new one when ou is null).</summary>
        private T Save<T>(T order, Ou ou, string number, DateTime date, OrderType type, bool annulled = false) where T : BaseOrder
        {
            // Every order goes into the fixture's study year; only the number, date, type, school
            // and annulled flag vary.
            order.OrderInfo = new OrderInfo { Number = number, OrderDate = date, OrderType = type, Ou = ou, StudyYear = db.StudyYear, IsAnnulated = annulled };
            db.Container.Get<IOrderDao>().Save(order);
            // The order is returned so it can be used in the same statement, as when it becomes
            // another order's CancelledBy.
            return order;
        }

        private Ou NewSchool()
        {
            var ou = new Ou { OuName = "Школа приказов", OuShortName = "ШП", IsActive = true };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }

        [Fact]
        public void OrdersOfAPupilAndOfAWorker()
        {
            var dao = db.Container.Get<IOrderDao>();
            using (dao.InitializeDbContext())
            {
                var student = db.Container.Get<IStudentDao>().GetByClass(db.SchoolClass.Id, SchoolDatabase.Date).First();
                var worker = new Worker { Ou = db.Ou, Person = new Person(new Fio("Работникова", "Анна", "Сергеевна")) };
                db.Container.Get<IWorkerDao>().Save(worker);
                var granted = Save(new JobSuggestedOrder(), db.Ou, "К-1", new DateTime(2010, 9, 1), OrderType.JobGranted);
                db.Container.Get<IWorkerToOrderDao>().Save(new WorkerToOrder { Worker = worker, Order = granted });
                // Flushed so the DAO's queries see the new worker link.
                db.Container.SessionFactory.GetCurrentSession().Flush();

                // The pupil's only order is the fixture's placement, numbered 1.
                Assert.Equal(new[] { "1" }, dao.GetForStudent(student.Id).Select(o => o.Number));
                Assert.Equal(new[] { "1" }, dao.GetForStudentInStudyYear(student.Id, SchoolDatabase.Date).Select(o => o.Number));
                // A date in the following study year finds none.
                Assert.Empty(dao.GetForStudentInStudyYear(student.Id, new DateTime(2011, 10, 1)));
                Assert.Equal(new[] { "К-1" }, dao.GetForWorker(worker.Id).Select(o => o.Number));
            }
        }

        [Fact]
        public void NextAndFirstFreeOrderNumberOfTheCalendarYear()
        {
            var dao = db.Container.Get<IOrderDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewSchool();
                // П-7 falls in the previous calendar year, and further down П-9 is annulled and
                // П-3 falls in the next year; the expected results need none of them to count.
                Save(new EnterOldOrder(), ou, "П-7", new DateTime(2009, 12, 30), OrderType.EnterOldOrder);
                foreach (var n in new[] { 5, 1, 2 })
                    Save(new EnterOldOrder(), ou, "П-" + n, new DateTime(2010, 2 * n, 1), OrderType.EnterOldOrder);
                Save(new EnterOldOrder(), ou, "П-9", new DateTime(2010, 11, 1), OrderType.EnterOldOrder, true);
                Save(new EnterOldOrder(), ou, "П-3", new DateTime(2011, 1, 1), OrderType.EnterOldOrder);
                db.Container.SessionFactory.GetCurrentSession().Flush();

                // The numbers that count are 1, 2 and 5, so the next is 6 and the first gap is 3.
                Assert.Equal("П-6", dao.GetNextOrderNumber("П-", SchoolDatabase.Date, ou.Id));
                Assert.Equal(3, dao.GetFirstFreeOrderNumber("П-", SchoolDatabase.Date, ou.Id));
                // A later date in the same year still finds П-5, while П-7 and П-3 are expected
                // not to be found from the fixture date.
                Assert.True(dao.IsOrderNumberExist("П-5", new DateTime(2010, 12, 1), ou.Id));
                Assert.False(dao.IsOrderNumberExist("П-7", SchoolDatabase.Date, ou.Id));
                Assert.False(dao.IsOrderNumberExist("П-3", SchoolDatabase.Date, ou.Id));
            }
        }

        [Fact]
        public void AnnulledAndCancelledOrdersInGetAllAndOrdersReadBackByType()
        {
            var dao = db.Container.Get<IOrderDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewSchool();
                Save(new EnterOldOrder(), ou, "1", new DateTime(2010, 9, 5), OrderType.EnterOldOrder);
                var leave = Save(new LeaveOuOrder { Reason = "переезд" }, ou, "2", new DateTime(2010, 9, 10), OrderType.LeaveOuOrder);
                // The cancel order is saved first and then set on the leave order's info; the
                // flush below writes the link.
                leave.OrderInfo.CancelledBy = Save(new OrderCancelOrder { OrderToCancel = leave }, ou, "3", new DateTime(2010, 9, 11), OrderType.JobCanceled);
                Save(new EnterOldOrder(), ou, "4", new DateTime(2010, 9, 12), OrderType.EnterOldOrder, true);
                db.Container.SessionFactory.GetCurrentSession().Flush();
                var types = new[] { OrderType.EnterOldOrder, OrderType.LeaveOuOrder };
                DateTime from = new DateTime(2010, 9, 1), to = new DateTime(2010, 9, 30);

                // Without types, annulled order 4 is left out and cancel order 3 is listed.
                Assert.Equal(new[] { "1", "2", "3" }, dao.GetAll(from, to, ou.Id).Select(o => o.Number).OrderBy(n => n));
                // With types and false, the cancelled leave order 2 is left out while annulled 4
                // is kept; true brings 2 back; 3 never matches the types.
                Assert.Equal(new[] { "1", "4" }, dao.GetAll(from, to, ou.Id, types, false).Select(o => o.Number).OrderBy(n => n));
                Assert.Equal(new[] { "1", "2", "4" }, dao.GetAll(from, to, ou.Id, types, true).Select(o => o.Number).OrderBy(n => n));
                Assert.Equal("переезд", dao.Get<LeaveOuOrder>(leave.Id).Reason);
                // Asking for the wrong order subclass gives null.
                Assert.Null(dao.Get<EnterOldOrder>(leave.Id));
                Assert.True(dao.LaterOrderExists(ou.Id, new DateTime(2010, 9, 6), OrderType.LeaveOuOrder));
                // An order on the given date itself does not count as later.
                Assert.False(dao.LaterOrderExists(ou.Id, new DateTime(2010, 9, 10), OrderType.LeaveOuOrder));
            }
        }
    }
}
