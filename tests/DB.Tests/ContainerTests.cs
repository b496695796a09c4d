using System;
using System.IO;
using System.Linq;
using DB.Dao.Interfaces;
using Xunit;

namespace DB.Tests
{
    public class ContainerTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ContainerTests(SchoolDatabase db)
        {
            this.db = db;
        }

        internal static string NewDatabaseFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "db-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "school.fdb");
        }

        /// <summary>
        /// The fixture has created the database and saved the school, its year, class and pupils
        /// through the DAOs; a DAO query reads them back.
        /// </summary>
        [Fact]
        public void SavesSchoolYearClassAndStudentsThroughDaosAndReadsThemBack()
        {
            using (db.Container.Get<IStudentDao>().InitializeDbContext())
            {
                var students = db.Container.Get<IStudentDao>().GetByClass(db.SchoolClass.Id, SchoolDatabase.Date);
                Assert.Equal(new[] { "Иванова Анна Ивановна", "Петров Пётр Петрович" }, students.Select(s => s.Person.LongFio));
                Assert.Equal("5А", db.Container.Get<ISchoolClassDao>().Get(db.SchoolClass.Id).Text);
                Assert.IsType<DB.Reports.Rik76.Rik76ReportGenerator>(db.Container.Get<DB.Reports.Rik76.Rik76ReportGenerator>());
            }
        }
    }
}
