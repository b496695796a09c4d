using System.IO;
using Contracts.DTO;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Extract;
using DB.Objects;
using NHibernate;
using Xunit;

namespace DB.Tests
{
    public class ExtractTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ExtractTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void ExtractsTheSchoolServerIntoADatabaseOfItsOwn()
        {
            var file = new FileInfo(Path.Combine(Path.GetDirectoryName(ContainerTests.NewDatabaseFile()), "extract.fdb"));

            db.Container.Get<IDatabaseExtractor>().ExtractToFile(db.School.Id, file, false);

            using (var extracted = new Container(file.FullName))
            using (extracted.Get<IOuDao>().InitializeDbContext())
            {
                Assert.Equal(new[] { "СОШ 1" }, extracted.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
                Assert.Equal(db.School.Id, extracted.Get<IApplicationServerDao>().GetDbOwnerId());
                Assert.NotNull(extracted.Get<ISecurityKeyDao>().GetDbOwnerSecurityKey().PrivateKey);
                var year = new StudyYear { YearNumber = 2011 };
                extracted.Get<IStudyYearDao>().Save(year);
                Assert.Equal(db.School.Id * 1000000000 + 1, year.Id);
            }
        }

        [Fact]
        public void ExtractsTheSchoolServerAsTheBytesOfItsDatabase()
        {
            var file = new FileInfo(Path.Combine(Path.GetDirectoryName(ContainerTests.NewDatabaseFile()), "extract.fdb"));
            var result = new TaskAsyncResult { Progress = new EmptyProgress() };

            db.Container.Get<IDatabaseExtractor>().ExtractToFileAsync(db.School.Id, file, result, true);

            Assert.False(file.Exists);
            File.WriteAllBytes(file.FullName, (byte[]) result.FinalResult);
            using (var extracted = new Container(file.FullName))
            using (extracted.Get<IOuDao>().InitializeDbContext())
                Assert.Equal(new[] { "СОШ 1" }, extracted.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
        }

        [Fact]
        public void BacksTheDatabaseUpEncryptedAndRestoresIt()
        {
            var extractor = db.Container.Get<FbDatabaseExtractor>();
            var result = new TaskAsyncResult { Progress = new EmptyProgress() };
            extractor.PrepareDbBackupAsync(result);
            var backupId = (string) result.FinalResult;
            var backup = extractor.ReadInfo(backupId, -1);
            Assert.Empty(extractor.ReadInfo(backupId, -1));

            var info = extractor.PrepareDbFromBackup();
            info.Stream.Write(backup, 0, backup.Length);
            var restored = extractor.InnerMakeDbFromBackup(info);

            using (var copy = new Container(restored))
            using (copy.Get<IOuDao>().InitializeDbContext())
                Assert.Equal(new[] { "СОШ 1" }, copy.Get<IOuDao>().GetAll().Select(o => o.OuShortName));
        }
    }
}
