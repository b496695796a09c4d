using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.InOutLists;
using Contracts.DTO.Reports.WorkerAge;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DB.Reports.InOutLists;
using DB.Reports.Movement;
using DB.Reports.WorkerAge;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// The dictionary rows a new database gets: the passport folder tree and subclasses, the
    /// leaving places of a leave order, the jobs with the fixed ids the staff counts use. Each test
    /// seeds its own school.
    /// </summary>
    public class DictionaryTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public DictionaryTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void FolderTreeAndSubclassesFollowTheCode()
        {
            var dictionaries = db.Container.Get<IDictionaryDao>();
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var root = dictionaries.GetRootOuFolder();
                Assert.Equal(OuPropertyFolder.GosReport, root.Key);
                Assert.Contains(dictionaries.GetChildrenFolders(root.Key), f => f.Key == OuPropertyFolder.Row63);
                Assert.Equal(new[] { OuPropertyType.Num0501, OuPropertyType.Num0502, OuPropertyType.Num0503, OuPropertyType.Num0504, OuPropertyType.Num0505 },
                             dictionaries.GetOuPropertyTypes(OuPropertyFolder.Row63).Select(t => t.Key));
                Assert.Contains(dictionaries.GetSubclassList(OuClass.СommonEducation), s => s.Key == OuSubclass.СommonEducationInstitutions_Gymnasy);
            }
        }

        [Fact]
        public void LeftListAndMovementListAPupilWhoLeft()
        {
            var year = db.StudyYear.Period;
            var left = new DateTime(2010, 12, 1);
            Ou ou;
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                ou = NewSchool("002");
                var plan = new StudyPlan { Ou = ou, StudyYear = db.StudyYear };
                db.Container.Get<IStudyPlanDao>().Save(plan);
                var schoolClass = new SchoolClass { StudyPlan = plan, ClassType = ClassType._7, Letter = "Б", Period = year };
                db.Container.Get<ISchoolClassDao>().Save(schoolClass);
                var place = new ReasonToPlaceType { LeavingReasonType = LeavingReasonType.TransferToAnotherOU };
                db.Container.Get<IReasonToPlaceTypeDao>().Save(place);
                var leave = new LeaveOuOrder { ReasonToPlace = place, OrderInfo = new OrderInfo { Number = "7", OrderDate = left, OrderType = OrderType.LeaveOuOrder, Ou = ou, StudyYear = db.StudyYear } };
                db.Container.Get<IOrderDao>().Save(leave);
                var student = new Student { OuId = ou.Id, Person = new Person(new Fio("Сидоров", "Олег", "Ильич")) { BirthDate = new DateTime(1997, 5, 1) } };
                db.Container.Get<IStudentDao>().Save(student);
                var period = new Period(year.BeginDate, left);
                db.Container.Get<IStudentInOuDao>().Save(new StudentInOu { OrderOut = leave, Student = student, Ou = ou, Period = period });
                db.Container.Get<IStudentInClassDao>().Save(new StudentInClass { OrderOut = leave, Student = student, SchoolClass = schoolClass, Period = period, ClassType = ClassType._7 });
            }
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ous = new List<Ou> { db.Container.Get<IOuDao>().Get(ou.Id) };
                var list = (LeftListReportData) db.Container.Get<LeftListReportGenerator>().Generate(ous, year.BeginDate.Value, year.EndDate.Value);
                var pupil = Assert.Single(list.Students);
                Assert.Equal("7", pupil.Paralell);
                Assert.Equal("Не указано", pupil.LeavingPlace);
                Assert.Equal("Переход в другое ОУ", pupil.LeavingReason);
                var movement = db.Container.Get<MovementReportGenerator>().Generate(true, true, true, year.BeginDate.Value, year.EndDate.Value, ous);
                var row = Assert.Single(movement.Table1);
                Assert.Equal("Не указано", row.Place);
                Assert.Equal(1, row.StudentCountClass7);
            }
        }

        [Fact]
        public void StaffCountsFindTheJobsByTheirFixedIds()
        {
            Ou ou;
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                ou = NewSchool("003");
                var dictionaries = db.Container.Get<IDictionaryDao>();
                foreach (var jobId in new long[] { Job.InnerIdValue.Teacher, Job.InnerIdValue.ZamDirectoraUVR })
                {
                    var worker = new Worker { Ou = ou, Person = new Person(new Fio("Кузнецова", "Мария", "Павловна")) { Sex = Sex.Female, BirthDate = new DateTime(1970, 1, 1) } };
                    db.Container.Get<IWorkerDao>().Save(worker);
                    db.Container.Get<IStavkaDao>().Save(new Stavka { Worker = worker, Job = dictionaries.GetJob(jobId), Period = db.StudyYear.Period });
                }
            }
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var school = db.Container.Get<IOuDao>().Get(ou.Id);
                Assert.Equal(1, db.Container.Get<IOuDao>().GetCountTeacherInOu(school, SchoolDatabase.Date));
                var ages = (WorkerAgeReportData) db.Container.Get<WorkerAgeReportGenerator>().Generate(new List<Ou> { school }, SchoolDatabase.Date);
                Assert.Equal(1, ages.Table1.Single(l => l.Name == "Учитель").Total);
                Assert.Equal(1, ages.Table1.Single(l => l.Name == "Заместитель директора по учебно-воспитательной работе").Total);
            }
        }

        private Ou NewSchool(string code)
        {
            var ou = new Ou { OuName = "Школа " + code, OuShortName = "Ш " + code, KiasuoCode = code, IsActive = true, ApplicationServer = db.School,
                          Passport = new OuPassport { OuClass = OuClass.СommonEducation, OuSubclass = OuSubclass.СommonEducationInstitutions } };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }
    }
}
