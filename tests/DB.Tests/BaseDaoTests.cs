using System;
using Contracts.DTO.Components;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class BaseDaoTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public BaseDaoTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void MergeSavesAnUnsavedObjectAndReturnsThePersistentCopyOfASavedOne()
        {
            var dao = db.Container.Get<IStudyYearDao>();
            using (dao.InitializeDbContext())
            {
                var unsaved = new StudyYear { YearNumber = 2015, Period = new Period(new DateTime(2015, 9, 1), new DateTime(2016, 8, 31)) };
                Assert.Same(unsaved, dao.Merge(unsaved));
                Assert.NotEqual(StuderObject.UnsavedId, unsaved.Id);

                var detached = new StudyYear { Id = db.StudyYear.Id, YearNumber = 2010, Period = db.StudyYear.Period };
                var merged = dao.Merge(detached);
                Assert.NotSame(detached, merged);
                Assert.Equal(db.StudyYear.Id, merged.Id);
            }
        }

        [Fact]
        public void MigrateRecordsTheChangeWithTheDatabaseOwnerAsActor()
        {
            var dao = db.Container.Get<IStudyYearDao>();
            using (dao.InitializeDbContext())
            {
                // A nested context opens nothing new: the record joins the outer transaction.
                using (dao.InitializeDbContext())
                    dao.Migrate(dao.Get(db.StudyYear.Id), "STUDY_YEAR", "UPDATE");
                var actor = db.Container.SessionFactory.GetCurrentSession()
                    .CreateSQLQuery("select ACTOR_ID from MIGRATION_RECORD where RECORD_TABLE = 'STUDY_YEAR' and RECORD_ID = :id")
                    .SetParameter("id", db.StudyYear.Id).UniqueResult();
                Assert.Equal(db.School.Id, Convert.ToInt64(actor));
            }
        }
    }
}
