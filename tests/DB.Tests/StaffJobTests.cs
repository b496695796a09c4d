/*
 * Tests worker, stavka and vacation queries. NewWorker saves a worker and one Stavka per job and
 * period pair. NewJob and NewSchool save bare rows, and Flush writes pending changes and clears
 * the session so the queries read saved data. Most dates are set against SchoolDatabase.Date,
 * 2010-10-01, and the Year field.
 */
using System;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.Exceptions;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.WorkerOrders;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// Workers, positions and vacations; each test takes a school of its own, so counts do not
    /// depend on the order of the tests.
    /// </summary>
    public class StaffJobTests : IClassFixture<SchoolDatabase>
    {
        /// <summary>
        /// Same span as the fixture's 2010 study year.
        /// </summary>
        private static readonly Period Year = new Period(new DateTime(2010, 9, 1), new DateTime(2011, 8, 31));
        private readonly SchoolDatabase db;

        public StaffJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// The params array alternates Job and Period, and each pair becomes one Stavka with
        /// StavkaPercent 1. With no extra arguments, the worker has no stavka.
        /// </summary>
        private Worker NewWorker(Ou ou, string family, params object[] jobsAndPeriods)
        {
            var worker = new Worker { Ou = ou, Person = new Person(new Fio(family, "Анна", "Сергеевна")) };
            db.Container.Get<IWorkerDao>().Save(worker);
            for (var i = 0; i < jobsAndPeriods.Length; i += 2)
                db.Container.Get<IStavkaDao>().Save(new Stavka { Worker = worker, Job = (Job) jobsAndPeriods[i], Period = (Period) jobsAndPeriods[i + 1], StavkaPercent = 1 });
            return worker;
        }

        private Job NewJob(string name)
        {
            var job = new Job { PositionName = name };
            db.Container.Get<IJobDao>().Save(job);
            return job;
        }

        private Ou NewSchool()
        {
            // The school has no server and no passport.
            var ou = new Ou { OuName = "Школа кадров", OuShortName = "ШК", IsActive = true };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }

        private void Flush()
        {
            db.Container.SessionFactory.GetCurrentSession().Flush();
            // Clear empties the session after the flush, so later reads load rows from the
            // database.
            db.Container.SessionFactory.GetCurrentSession().Clear();
        }

        [Fact]
        public void CurrentWorkersAndTheJobSummaryOnADate()
        {
            var dao = db.Container.Get<IWorkerDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewSchool();
                Job teacher = NewJob("Учитель"), director = NewJob("Директор");
                // Борисова teaches all year. Антонова taught until 2010-09-15 and is director from
                // 2010-09-16. Уволенная left on 2010-06-30. On 2010-10-01 only the first two hold
                // a stavka.
                NewWorker(ou, "Борисова", teacher, Year);
                NewWorker(ou, "Антонова", teacher, new Period(new DateTime(2009, 9, 1), new DateTime(2010, 9, 15)), director, new Period(new DateTime(2010, 9, 16), Year.EndDate));
                NewWorker(ou, "Уволенная", teacher, new Period(new DateTime(2009, 9, 1), new DateTime(2010, 6, 30)));
                Flush();

                Assert.Equal(new[] { "Антонова", "Борисова" }, dao.GetCurrentWorkers(ou.Id, SchoolDatabase.Date).Select(w => w.Person.Fio.Family));
                // Each job counts the stavkas open on the date: Антонова's director post and
                // Борисова's teacher post, one each. Антонова's ended teacher stavka is not
                // counted.
                Assert.Equal(new[] { "Директор:1", "Учитель:1" }, dao.GetJobsSummary(ou.Id, SchoolDatabase.Date).Select(j => j.Text + ":" + j.Count));
                // Антонова, whose first stavka began 2009-09-01, is listed. Борисова, who began
                // 2010-09-01, is not, and neither is Уволенная, who was gone by the date.
                Assert.Equal(new[] { "Антонова" }, dao.GetOldWorkers(ou.Id, SchoolDatabase.Date).Select(w => w.Fio.Family));
            }
        }

        [Fact]
        public void NewWorkersAreTheCurrentOnesWhoBeganLessThanAYearAgo()
        {
            var dao = db.Container.Get<IWorkerDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewSchool();
                var job = NewJob("Учитель");
                // The stavkas begin 2 and 30 months before today and end five years ahead, so both
                // workers are current whichever day the test runs. Only the 2-month one began less
                // than a year ago.
                foreach (var months in new[] { 2, 30 })
                    NewWorker(ou, months + " мес.", job, new Period(DateTime.Today.AddMonths(-months), DateTime.Today.AddYears(5)));
                Flush();

                Assert.Equal(new[] { "2 мес." }, dao.GetNewWorkers(ou.Id).Select(w => w.Fio.Family));
            }
        }

        [Fact]
        public void StavkaByJobAndItsErrorWhenAWorkerHoldsOneJobTwice()
        {
            var dao = db.Container.Get<IStavkaDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewSchool();
                Job teacher = NewJob("Учитель"), librarian = NewJob("Библиотекарь");
                // Одна teaches all year and was librarian only until 2010-09-30. Дважды holds two
                // teacher stavkas for the whole year.
                var one = NewWorker(ou, "Одна", teacher, Year, librarian, new Period(Year.BeginDate, new DateTime(2010, 9, 30)));
                var twice = NewWorker(ou, "Дважды", teacher, Year, teacher, Year);
                Flush();

                Assert.Equal(teacher.Id, dao.GetStavkaByJob(one.Id, "Учитель", SchoolDatabase.Date).Job.Id);
                // The librarian stavka ended before 2010-10-01, so no stavka is found.
                Assert.Null(dao.GetStavkaByJob(one.Id, "Библиотекарь", SchoolDatabase.Date));
                // On 2010-09-30 both of Одна's stavkas are open.
                Assert.Equal(2, dao.Get(one.Id, new DateTime(2010, 9, 30)).Count);
                // 2011-09-01 is after every stavka of Одна ends, and 2010-08-31 is before any
                // begins.
                Assert.False(dao.HasOpenStavka(one.Id, new DateTime(2011, 9, 1)));
                Assert.False(dao.HasOpenStavka(one.Id, new DateTime(2010, 8, 31)));
                // Two teacher stavkas for one worker raise KiasuoValidationException instead of
                // picking one; the message carries the count 2 and the job name.
                var error = Assert.Throws<KiasuoValidationException>(() => dao.GetStavkaByJob(twice.Id, "Учитель", SchoolDatabase.Date));
                Assert.Equal("У одного работника найдено '2' ставок 'Учитель'", error.Message);
            }
        }

        [Fact]
        public void VacationsOfAWorkerOnADate()
        {
            var dao = db.Container.Get<IWorkerDao>();
            using (dao.InitializeDbContext())
            {
                var worker = NewWorker(NewSchool(), "Отпускница");
                // The order is dated 2010-09-20, and the vacation covers 2010-10-01 to 2010-10-14
                // with 14 base days.
                var order = new VacationOrder { OrderInfo = new OrderInfo { Number = "О-1", OrderDate = new DateTime(2010, 9, 20), OrderType = OrderType.JobGranted, Ou = worker.Ou } };
                db.Container.Get<IOrderDao>().Save(order);
                db.Container.Get<IVacationDao>().Save(new Vacation { Worker = worker, VacationOrder = order, BaseVacationDays = 14,
                    VacationPeriod = new Period(new DateTime(2010, 10, 1), new DateTime(2010, 10, 14)) });
                Flush();

                // The span from 2010-10-10 overlaps the vacation; the span from 2010-10-15 begins
                // the day after it ends.
                Assert.True(dao.HasVacation(worker.Id, new DateTime(2010, 10, 10), new DateTime(2010, 10, 20)));
                Assert.False(dao.HasVacation(worker.Id, new DateTime(2010, 10, 15), new DateTime(2010, 10, 20)));
                Assert.Equal(14, db.Container.Get<IVacationDao>().Get(order.Id, worker.Id).BaseVacationDays);
            }
        }
    }
}
