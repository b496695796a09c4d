using System;
using System.Linq;
using Contracts.DTO.Components;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class DaoTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public DaoTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void NewWorkersAreTheCurrentOnesWhoBeganLessThanAYearAgo()
        {
            var workers = db.Container.Get<IWorkerDao>();
            using (workers.InitializeDbContext())
            {
                foreach (var months in new[] { 2, 30 })
                {
                    var worker = new Worker { Ou = db.Ou, Person = new Person(new Fio(months + " мес.", "", "")) };
                    workers.Save(worker);
                    var begin = DateTime.Today.AddMonths(-months);
                    db.Container.Get<IStavkaDao>().Save(new Stavka { Worker = worker, Period = new Period(begin, begin.AddYears(5)) });
                }
                workers.Flush();

                Assert.Equal(new[] { "2 мес." }, workers.GetNewWorkers(db.Ou.Id).Select(w => w.Fio.Family));
            }
        }

        [Fact]
        public void GetGuidReadsTheStoredGuidOfAWebUser()
        {
            var users = db.Container.Get<IWebUserDao>();
            var guid = Guid.NewGuid();
            using (users.InitializeDbContext())
            {
                users.Save(new WebUser { Name = "web", UserGuid = guid.ToString(), ApplicationServer = db.School });
                users.Flush();

                Assert.Equal(guid, users.GetGuid("web"));
            }
        }
    }
}
