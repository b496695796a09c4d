using System;
using System.IO;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using Xunit;

namespace DB.Tests
{
    public class ContainerTests
    {
        internal static string NewDatabaseFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "db-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "school.fdb");
        }

        [Fact]
        public void SavesSchoolYearClassAndStudentsThroughDaosAndReadsThemBack()
        {
            using (var container = new Container(NewDatabaseFile()))
            {
                var schoolClassId = 0L;
                var year = new Period(new DateTime(2010, 9, 1), new DateTime(2011, 8, 31));
                using (container.Get<IOuDao>().InitializeDbContext())
                {
                    var ou = new Ou { OuName = "Средняя школа № 1", OuShortName = "СОШ 1", KiasuoCode = "001", IsActive = true };
                    container.Get<IOuDao>().Save(ou);
                    var studyYear = new StudyYear { YearNumber = 2010, Period = year };
                    container.Get<IStudyYearDao>().Save(studyYear);
                    var plan = new StudyPlan { Ou = ou, StudyYear = studyYear };
                    container.Get<IStudyPlanDao>().Save(plan);
                    var schoolClass = new SchoolClass { StudyPlan = plan, ClassType = ClassType._5, Letter = "А", Period = year };
                    container.Get<ISchoolClassDao>().Save(schoolClass);
                    schoolClassId = schoolClass.Id;
                    foreach (var fio in new[] { new Fio("Петров", "Пётр", "Петрович"), new Fio("Иванов", "Иван", "Иванович") })
                    {
                        var student = new Student { Person = new Person(fio) };
                        container.Get<IStudentDao>().Save(student);
                        container.Get<IStudentInClassDao>().Save(new StudentInClass
                            { Student = student, SchoolClass = schoolClass, Period = year, ClassType = ClassType._5 });
                    }
                }

                using (container.Get<IStudentDao>().InitializeDbContext())
                {
                    var students = container.Get<IStudentDao>().GetByClass(schoolClassId, new DateTime(2010, 10, 1));
                    Assert.Equal(new[] { "Иванов Иван Иванович", "Петров Пётр Петрович" }, students.Select(s => s.Person.LongFio));
                    Assert.Equal("5А", container.Get<ISchoolClassDao>().Get(schoolClassId).Text);
                }
            }
        }
    }
}
