/*
 * Checks property folders for a school and for a MuoPassport, open-ended vacancies, and two
 * in-memory rules: correction-school detection and StazhRecord cloning. The folder tests move two
 * property types into folder 901 by SQL and give only one of them a value, so each listing must
 * still include the type that has no value for the year.
 */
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
    public class PropertySlipTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public PropertySlipTests(SchoolDatabase db)
        {
            this.db = db;
        }

        private Ou NewOu(string name)
        {
            var ou = new Ou { OuName = name, OuShortName = name, IsActive = true };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }

        [Fact]
        public void OuFolderListsTypesWithoutAValueForTheYear()
        {
            var dao = db.Container.Get<IOuPropertyDao>();
            using (dao.InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                // Folder 901 is set by raw SQL and then cast to the enum, so only these two types
                // are in it when queried.
                session.CreateSQLQuery("update OU_PROPERTY_TYPE set PARENT_FOLDER_ID = 901 where ID in (:a, :b)")
                    .SetParameter("a", (long) OuPropertyType.AccessSpeed128).SetParameter("b", (long) OuPropertyType.AccessSpeedLess128).ExecuteUpdate();
                // A new school, so it has no earlier values of these types.
                var ou = NewOu("Школа свойств");
                dao.Save(new OuProperty(ou, OuPropertyType.AccessSpeed128) { OuData = "7", StudyYear = db.StudyYear });
                // Flushed so the folder query finds the saved value.
                session.Flush();

                var list = dao.GetForFolder(ou.Id, (OuPropertyFolder) 901, db.StudyYear.Id);
                Assert.Equal(2, list.Count);
                Assert.Equal("7", list.Single(p => p.PropertyType.Key == OuPropertyType.AccessSpeed128).Property.OuData);
                // A type with no value for the year is listed with a null Property rather than
                // left out.
                Assert.Null(list.Single(p => p.PropertyType.Key == OuPropertyType.AccessSpeedLess128).Property);
            }
        }

        [Fact]
        public void MuoFolderGivesAPlaceholderForATypeWithoutAValueForTheYear()
        {
            var dao = db.Container.Get<IMuoPropertyDao>();
            using (dao.InitializeDbContext())
            {
                var session = db.Container.SessionFactory.GetCurrentSession();
                session.CreateSQLQuery("update MUO_PROPERTY_TYPE set PARENT_FOLDER_ID = 901 where ID in (:a, :b)")
                    .SetParameter("a", (long) MuoPropertyType.WorkshopCount).SetParameter("b", (long) MuoPropertyType.VillageWorkshopCount).ExecuteUpdate();
                var muo = new MuoPassport { MuoName = "МОУО" };
                db.Container.Get<IMuoPassportDao>().Save(muo);
                dao.Save(new MuoProperty(muo, MuoPropertyType.WorkshopCount) { Data = "3", StudyYear = db.StudyYear });
                session.Flush();

                var list = dao.GetForFolder(muo.Id, (MuoPropertyFolder) 901, db.StudyYear.Id);
                Assert.Equal(2, list.Count);
                // On the Muo side the missing value becomes a DTO with Id -1 rather than a null.
                Assert.Equal(-1, list.Single(p => p.PropertyType.Key == MuoPropertyType.VillageWorkshopCount).ToDto(muo.Id).Id);
            }
        }

        [Fact]
        public void OpenEndedVacancyIsFoundOnItsBeginDate()
        {
            var dao = db.Container.Get<IVacancyDao>();
            using (dao.InitializeDbContext())
            {
                var ou = NewOu("Школа вакансий");
                // A null end makes the period open-ended.
                dao.Save(new Vacancy { Ou = ou, Period = new Period(SchoolDatabase.Date, null) });
                db.Container.SessionFactory.GetCurrentSession().Flush();

                Assert.Single(dao.GetAll(SchoolDatabase.Date, new List<Ou> { ou }));
                // Not found on the day before the vacancy begins, so the begin date bounds the
                // search.
                Assert.Empty(dao.GetAll(SchoolDatabase.Date.AddDays(-1), new List<Ou> { ou }));
            }
        }

        [Fact]
        public void HealthTreatmentSchoolIsCorrectionOnlyForItsCorrectionSubclasses()
        {
            // Built in memory only; no database is involved.
            Func<OuSubclass, bool> correction = s => new Ou { Passport = new OuPassport { OuClass = OuClass.HealthTreatmentAndRecoveryEducationalInstitution, OuSubclass = s } }.IsCorrectionSchool;
            Assert.True(correction(OuSubclass.SatanoryForLongTimeDisease));
            Assert.False(correction(OuSubclass.Complete));
        }

        [Fact]
        public void StazhRecordCloneKeepsTheRecordDate()
        {
            var clone = new StazhRecord { Years = 3, Months = 2, Days = 1, RecordDate = SchoolDatabase.Date }.Clone();
            // The expected text is the record date followed by years, months and days, as in
            // "<date> - 3, 2, 1".
            Assert.Equal(string.Format("{0} - 3, 2, 1", SchoolDatabase.Date), clone.ToString());
        }
    }
}
