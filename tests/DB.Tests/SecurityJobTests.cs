/*
 * Tests server, user, role, web user and audit queries against the SchoolDatabase fixture.
 * NewServer adds school servers under the fixture's Район that carry no school, so the school
 * count of Район in the first test stays 1 whichever tests run before it. The audit test works on
 * a separate audit file and opens no database context.
 */
using System;
using System.IO;
using System.Linq;
using Contracts.DTO;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class SecurityJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public SecurityJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Saves a school server under Район, using the given code as both its code and its name.
        /// </summary>
        private SchoolAppServer NewServer(string code)
        {
            var server = new SchoolAppServer { Code = code, Name = code, Parent = db.Region };
            db.Container.Get<IApplicationServerDao>().Save(server);
            return server;
        }

        [Fact]
        public void OwnerServerAndRegionListWithCounts()
        {
            var dao = db.Container.Get<IApplicationServerDao>();
            using (dao.InitializeDbContext())
            {
                // The fixture's school server, code "S", is the database owner.
                Assert.Equal(new object[] { db.School.Id, "S" }, new object[] { dao.GetDbOwnerId(), dao.GetDbOwnerCode() });
                // Single holds because Район is the only region server. It counts one school and
                // the fixture's two pupils placed on SchoolDatabase.Date, both as longs.
                var region = dao.GetAllRegionsWithCount(SchoolDatabase.Date).Single();
                Assert.Equal(new object[] { "Район", 1L, 2L }, new object[] { region.Name, region.OuCount, region.StudentCount });
                // By 2011-10-01 the fixture placements have ended (2011-08-31), and a region with
                // no pupils on the date is left out.
                Assert.Empty(dao.GetAllRegionsWithCount(new DateTime(2011, 10, 1)));
                Assert.Equal("Район", dao.GetParentAppServerNameForOu(db.Ou.Id));
                // The padded lowercase " s " still finds the server with code "S".
                Assert.Equal(db.School.Id, dao.GetByKiasuoCode(" s "));
            }
        }

        [Fact]
        public void UsersLogInByPasswordHashOnTheirServerOrThroughTheGroupMaster()
        {
            var dao = db.Container.Get<IUserDao>();
            using (dao.InitializeDbContext())
            {
                SchoolAppServer master = NewServer("G1"), member = NewServer("G2"), alone = NewServer("G3");
                // Groups G1 and G2 with G1 as the master; G3 stays outside any group.
                db.Container.Get<IApplicationServerDao>().GroupAppServers(new[] { master.Id, member.Id }, master.Id);
                dao.Save(new User { Name = "иванов", Password = "hash", ApplicationServer = member });
                db.Container.SessionFactory.GetCurrentSession().Flush();

                Assert.Equal(new[] { "G1", "G2" }, db.Container.Get<IApplicationServerDao>().GetGroup(member.Id).Select(s => s.Code).OrderBy(c => c));
                // The user, stored on G2 with password hash "hash", is found on G2 and through the
                // master G1. It is not found with another hash, or on G3, which shares no group
                // with G2.
                Assert.Equal(member.Id, dao.Get("иванов", "hash", member).ApplicationServer.Id);
                Assert.NotNull(dao.Get("иванов", "hash", master));
                Assert.Null(dao.Get("иванов", "other", master));
                Assert.Null(dao.Get("иванов", "hash", alone));
            }
        }

        [Fact]
        public void RolesOfAServerAndWebUsersOfAnEducationOffice()
        {
            using (db.Container.Get<IRoleDao>().InitializeDbContext())
            {
                var server = NewServer("W1");
                db.Container.Get<IRoleDao>().Save(new Role { Name = "Учитель", ApplicationServer = server });
                db.Container.Get<IRoleDao>().Save(new Role { Name = "Завуч", ApplicationServer = db.School });
                var passport = new MuoPassport { MuoName = "УО", ApplicationServer = db.Region };
                db.Container.Get<IMuoPassportDao>().Save(passport);
                var webUsers = db.Container.Get<IWebUserDao>();
                webUsers.Save(new WebUser { Name = "район", UserGuid = "g-r", ApplicationServer = db.Region });
                var guid = Guid.NewGuid();
                webUsers.Save(new WebUser { Name = "школа", UserGuid = guid.ToString(), ApplicationServer = db.School });
                db.Container.SessionFactory.GetCurrentSession().Flush();

                // Besides its own "Учитель", the new server lists the default admin role that the
                // fixture saved with no server.
                Assert.Equal(new[] { DtoUser.AdminRoleName, "Учитель" }, db.Container.Get<IRoleDao>().GetAll(server).Select(r => r.Name).OrderBy(n => n));
                // "Завуч" belongs to the fixture's school server, so GetByName on the new server
                // finds nothing.
                Assert.Null(db.Container.Get<IRoleDao>().GetByName(server, "Завуч"));
                // The passport's list holds the web user of the school server under Район, not the
                // one on the Район server itself.
                Assert.Equal(new[] { "школа" }, webUsers.GetWebUserList(passport.Id).Select(u => u.Name));
                // The web user on the Район server maps to the id of the passport hung on Район.
                Assert.Equal(passport.Id, webUsers.GetWebUserMuoId("район"));
                Assert.Equal("школа", webUsers.GetByGuid(guid.ToString()).Name);
                Assert.Equal(guid, webUsers.GetGuid("школа"));
            }
        }

        [Fact]
        public void AuditRecordsAreFilteredByUserAndClearedBeforeADate()
        {
            var audit = db.Container.Get<IAuditDao>();
            // The audit store lives in its own audit.fdb file, in the folder of a new database
            // file path.
            audit.Init(Path.Combine(Path.GetDirectoryName(ContainerTests.NewDatabaseFile()), "audit.fdb"));
            // The event types are cast from the raw numbers 1 and 2; the two records are a month
            // apart.
            audit.Save((AuditEventType) 1, "S", "001", new DateTime(2010, 9, 1), new DateTime(2010, 9, 1), "иванов", "вход");
            audit.Save((AuditEventType) 2, "S", "001", new DateTime(2010, 10, 1), new DateTime(2010, 10, 1), "петров", "выход");

            // GetLog lists the later record first.
            Assert.Equal(new[] { "выход", "вход" }, audit.GetLog().Select(l => l.Text));
            Assert.Equal("вход", audit.GetLog(new DtoAuditFilter { UserName = "иванов" }).Single().Text);
            // Clearing before 2010-09-15 removes the 2010-09-01 record and keeps the 2010-10-01
            // one.
            audit.Clear(new DateTime(2010, 9, 15));
            Assert.Equal("петров", audit.GetLog().Single().UserName);
        }
    }
}
