/*
 * Tests the school and region queries of IOuDao, along with the DAOs for statuses, properties,
 * branches, УКП, class complects and education office passports. The helpers add application
 * servers and schools on top of the SchoolDatabase fixture, which this class's tests share, so a
 * school or region saved by one test is still there in the next. Every test but the first puts its
 * schools under a new region from SaveRegion. As a result, only the first test adds schools to
 * Район, whose lists it checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class SchoolJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public SchoolJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Saves a school server and a school with an empty passport on it. The server goes under
        /// the given region, or under the fixture's Район when none is given.
        /// </summary>
        private Ou SaveSchool(string name, string serverCode, bool active, ApplicationServer region = null)
        {
            var server = new SchoolAppServer { Code = serverCode, Name = name, Parent = region ?? db.Region };
            db.Container.Get<IApplicationServerDao>().Save(server);
            var ou = new Ou { OuName = name, OuShortName = name, IsActive = active, ApplicationServer = server, Passport = new OuPassport() };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }

        private RegionAppServer SaveRegion(string code)
        {
            // The new region's parent is the fixture's central server, so it sits beside Район
            // rather than under it.
            var region = new RegionAppServer { Code = code, Name = code, Parent = db.Region.Parent };
            db.Container.Get<IApplicationServerDao>().Save(region);
            return region;
        }

        [Fact]
        public void RegionSchoolListForAReportLeavesOutInactiveAndOnRequestNonstateSchools()
        {
            var dao = db.Container.Get<IOuDao>();
            using (dao.InitializeDbContext())
            {
                db.Container.Get<IMuoPassportDao>().Save(new MuoPassport { MuoName = "УО", ApplicationServer = db.Region });
                // An inactive school under Район; neither call to GetOuList returns it.
                SaveSchool("Закрытая", "S2", false);
                var privateType = new PropertyType { Text = "Частная" };
                db.Container.SessionFactory.GetCurrentSession().Save(privateType);
                // The property type is set on the passport after the school is saved. Among the
                // schools of this class, only the "Частная школа" passport has a property type.
                SaveSchool("Частная школа", "S3", true).Passport.PropertyType = privateType;

                // With the flag false, the report list has both active schools of Район. The names
                // are sorted because the test does not fix their order.
                Assert.Equal(new[] { "СОШ 1", "Частная школа" }, dao.GetOuList(db.Region.Id, ReportType.D4, false).Select(o => o.OuShortName).OrderBy(n => n));
                // With the flag true, the school whose passport carries a property type drops out
                // and only СОШ 1 is left.
                Assert.Equal(new[] { "СОШ 1" }, dao.GetOuList(db.Region.Id, ReportType.D4, true).Select(o => o.OuShortName));
                // Single holds because, of the schools under Район, only СОШ 1 has pupils placed
                // on SchoolDatabase.Date, and schools with none are not listed. Its count is the
                // fixture's two pupils, as a long.
                var counts = dao.GetOuListWithStudentsCount(db.Region.Id, SchoolDatabase.Date).Single();
                Assert.Equal(new object[] { "СОШ 1", 2L }, new object[] { counts.Name, counts.StudentCount });
                // 2010-08-01 is before the study year starts on 2010-09-01, so no placement is
                // open and the count is 0.
                Assert.Equal(0, dao.GetCountOfStudentsInOu(db.Ou.Id, new DateTime(2010, 8, 1)));
            }
        }

        [Fact]
        public void NextKiasuoCodeFollowsTheRegionsHighestSchoolCode()
        {
            var dao = db.Container.Get<IOuDao>();
            using (dao.InitializeDbContext())
            {
                // Region 7701 gets two schools with codes 7701010 and 7701024. The expected next
                // code is 7701040, not the highest code plus one.
                var muo = SaveRegion("7701");
                SaveSchool("А", "7701010", true, muo);
                SaveSchool("Б", "7701024", true, muo);
                Assert.Equal(7701040, dao.GetNextKiasuoCode(muo));
            }
        }

        [Fact]
        public void StatusOnADateAndPropertyCarriedForwardFromTheYearBefore()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = db.Container.Get<IOuDao>().Get(db.Ou.Id);
                db.Container.Get<IOuStatusDao>().Save(new OuStatus { Ou = ou, ChangeDate = SchoolDatabase.Date, Status = "Закрыто" });
                // Only the "Закрыто" status dated 2010-10-01 is saved. A date before it reads
                // "Открыто", which is what GetStatus returns when no status precedes the date.
                Assert.Equal("Открыто", db.Container.Get<IOuStatusDao>().GetStatus(ou, new DateTime(2010, 9, 10)));
                Assert.Equal("Закрыто", db.Container.Get<IOuStatusDao>().GetStatus(ou, SchoolDatabase.Date));

                var properties = db.Container.Get<IOuPropertyDao>();
                // The property is saved for the previous year only. Asked for the current year,
                // GetForOuPropertyType returns that value and Sum adds it as the number 1500.
                // IsPropertiesExists is still false, because the current year has no property of
                // its own.
                properties.Save(new OuProperty { Ou = ou, StudyYear = db.PreviousYear, OuPropertyType = OuPropertyType.LibraryBooksCount, OuData = "1500" });
                Assert.Equal("1500", properties.GetForOuPropertyType(ou.Id, OuPropertyType.LibraryBooksCount, db.StudyYear.Id).OuData);
                Assert.Equal(1500, properties.Sum(new List<Ou> { ou }, db.StudyYear, OuPropertyType.LibraryBooksCount));
                Assert.False(properties.IsPropertiesExists(ou.Id, db.StudyYear.Id));
            }
        }

        [Fact]
        public void BranchesUkpAndComplectsOfTheSchool()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = db.Container.Get<IOuDao>().Get(db.Ou.Id);
                // The branch is a school under its own new region R4, linked to the fixture school
                // by a FilialInfo row.
                var branch = SaveSchool("Филиал", "S4", true, SaveRegion("R4"));
                db.Container.Get<IFilialInfoDao>().Save(new FilialInfo { ParentOu = ou, ChildOu = branch });
                Assert.Equal("Филиал", db.Container.Get<IFilialInfoDao>().GetFilials(ou.Id).Single().ChildOu.OuShortName);
                Assert.Equal(ou.Id, db.Container.Get<IFilialInfoDao>().GetForOu(branch.Id).ParentOu.Id);

                var schoolClass = db.Container.Get<ISchoolClassDao>().Get(db.SchoolClass.Id);
                // The class list given to the binding checks holds only 5А.
                var classes = new List<DtoSchoolClass> { new DtoSchoolClass(schoolClass.Id, ClassType._5, "А") };
                var ukp = new Ukp { Name = "УКП", Ou = ou };
                db.Container.Get<IUkpDao>().Save(ukp);
                // 5А is bound to the new УКП and put into a complect of the fixture's plan; the
                // flush writes both changes before the queries.
                schoolClass.Ukp = ukp;
                var complect = new ClassComplect { Text = "5", ClassType = ClassType._5, StudyPlan = schoolClass.StudyPlan, Classes = new List<SchoolClass> { schoolClass } };
                db.Container.Get<IClassComplectDao>().Save(complect);
                db.Container.SessionFactory.GetCurrentSession().Flush();

                Assert.Equal("УКП", db.Container.Get<IUkpDao>().GetUkps(ou.Id).Single().Name);
                // 5А is bound to this УКП, so the check passes for its id and fails for an id 1000
                // higher.
                Assert.True(db.Container.Get<IUkpDao>().AllClassesUnboundOrFromUkp(classes, ukp.Id));
                Assert.False(db.Container.Get<IUkpDao>().AllClassesUnboundOrFromUkp(classes, ukp.Id + 1000));
                // The complect of class type _5 is found for the span Class1 to Class9 and not for
                // Class10 to Class11.
                Assert.Single(db.Container.Get<IClassComplectDao>().Get(schoolClass.StudyPlan.Id, ClassType.Class1, ClassType.Class9));
                Assert.Empty(db.Container.Get<IClassComplectDao>().Get(schoolClass.StudyPlan.Id, ClassType.Class10, ClassType.Class11));
                // 5А is in the complect, so a different complect id fails the check.
                Assert.False(db.Container.Get<IClassComplectDao>().AllClassesUnboundOrFromComplect(classes, complect.Id + 1000));
            }
        }

        [Fact]
        public void EducationOfficePassportOfTheRegionServerAndItsProperties()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                // The passport hangs on a new region R5. The property type is the first value of
                // MuoPropertyType.
                var passport = new MuoPassport { MuoName = "Управление образования", ApplicationServer = SaveRegion("R5") };
                db.Container.Get<IMuoPassportDao>().Save(passport);
                var properties = db.Container.Get<IMuoPropertyDao>();
                var type = Enum.GetValues(typeof (MuoPropertyType)).Cast<MuoPropertyType>().First();
                properties.Save(new MuoProperty { MuoPassport = passport, StudyYear = db.StudyYear, MuoPropertyType = type, Data = "12" });

                Assert.Equal("Управление образования", db.Container.Get<IMuoPassportDao>().GetByAppServerId(passport.ApplicationServer.Id).MuoName);
                Assert.Equal("12", properties.Get(passport.Id, type, db.StudyYear.Id).Data);
                // The property was saved for the current study year only, so it exists there and
                // not for PreviousYear.
                Assert.True(properties.IsPropertiesExists(passport.Id, db.StudyYear.Id));
                Assert.False(properties.IsPropertiesExists(passport.Id, db.PreviousYear.Id));
            }
        }
    }
}
