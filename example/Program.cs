/*
 * Runs the Container as a composition root: each DAO is fetched with Get by its interface, and
 * each InitializeDbContext block wraps one unit of work. Every entity is saved after the entities
 * it references.
 */
using System;
using System.IO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB;
using DB.Dao.Interfaces;
using DB.Objects;

// Creates a database in a temporary folder, saves a school with a study year, a class and two
// students through the DAOs, reads the class list back through a DAO query and prints it.
var folder = Path.Combine(Path.GetTempPath(), "db-example-" + Guid.NewGuid().ToString("N"));
Directory.CreateDirectory(folder);
// The file does not exist yet, so Container creates the database, its schema and the enum
// dictionaries, plus kladr.fdb beside it.
using (var container = new Container(Path.Combine(folder, "school.fdb")))
{
    var year = new Period(new DateTime(2010, 9, 1), new DateTime(2011, 8, 31));
    // Declared outside the first block so the second block can use its generated Id and Text.
    SchoolClass schoolClass;
    using (container.Get<IOuDao>().InitializeDbContext())
    {
        var ou = new Ou { OuName = "Средняя школа № 1", OuShortName = "СОШ 1", KiasuoCode = "001", IsActive = true };
        container.Get<IOuDao>().Save(ou);
        var studyYear = new StudyYear { YearNumber = 2010, Period = year };
        container.Get<IStudyYearDao>().Save(studyYear);
        // The school and study year are saved first because the plan references both.
        var plan = new StudyPlan { Ou = ou, StudyYear = studyYear };
        container.Get<IStudyPlanDao>().Save(plan);
        schoolClass = new SchoolClass { StudyPlan = plan, ClassType = ClassType._5, Letter = "А", Period = year };
        container.Get<ISchoolClassDao>().Save(schoolClass);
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
        Console.WriteLine("{0}, {1} класс:", "СОШ 1", schoolClass.Text);
        // 1 October 2010 lies inside the period both enrollments were saved with.
        foreach (var student in container.Get<IStudentDao>().GetByClass(schoolClass.Id, new DateTime(2010, 10, 1)))
            Console.WriteLine("  " + student.Person.LongFio);
    }
}
// Deleting recursively also removes kladr.fdb, which Container created in the same folder.
Directory.Delete(folder, true);
