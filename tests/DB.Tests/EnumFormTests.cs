using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using Contracts.DTO.Reports.D12;
using Contracts.DTO.Reports.D9;
using Contracts.DTO.Reports.D9.Table1A;
using Contracts.DTO.Reports.OSH1;
using Contracts.DTO.Reports.Rik76;
using Contracts.DTO.Reports.Xsd;
using Contracts.DTO.Reports2009.D4;
using Contracts.DTO.Reports2009.D8;
using Contracts.DTO.Reports2009.Rik76;
using Contracts.DTO.Reports2009.Sv1;
using Contracts.DTO.Reports.Rik83;
using Contracts.DTO.Reports2009.D12;
using Contracts.DTO.Reports2009.Osh1;
using DB.Reports.D12;
using DB.Reports2009.D12;
using DB.Reports2009.OSH1;
using DB.Reports.Rik83;
using DB.Reports.D9;
using DB.Reports.OSH1;
using DB.Reports.StudentTabel;
using DB.Reports2009.D4;
using DB.Reports2009.D8;
using DB.Services.Impl;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// A region beside the shared school: a town general school (5Б first shift with two boys,
    /// one taught individually at home, and a girl; 6Б second shift; 10А physics-maths and 10Б
    /// without a profile; a 7Б pupil of last year who left in May; two librarians, one with higher
    /// and one with secondary special education), a village general school, a
    /// correction school with a correction class and an evening school with an evening class.
    /// </summary>
    public class EnumFormRegion : SchoolDatabase
    {
        public readonly List<Ou> Ous = new List<Ou>();
        public StudyYear LastYear;
        public Student HomePupil, MovedPupil;
        private readonly Dictionary<string, StudyPlan> plans = new Dictionary<string, StudyPlan>();
        private StudentInOu lastInOu;
        private StudentInClass lastInClass;

        public EnumFormRegion()
        {
            using (Container.Get<IOuDao>().InitializeDbContext())
            {
                LastYear = Container.Get<IStudyYearDao>().GetAll().Single(y => y.YearNumber == 2009);
                var town = NewOu("СОШ 2", OuClass.СommonEducation, OuSubclass.Complete, SettlementType.Town);
                var village = NewOu("СОШ 3", OuClass.СommonEducation, OuSubclass.Complete, SettlementType.Village);
                var correction = NewOu("СКОШ", OuClass.СпециальнаяКоррекционнаяШкола, OuSubclass.Complete, SettlementType.Town);
                var evening = NewOu("ВСОШ 2", OuClass.EveningCommonEducation, OuSubclass.Evening, SettlementType.Town);

                var c5 = NewClass(town, StudyYear, ClassType._5, c => c.Smena = SmenaType.First);
                Pupil(c5, Sex.Male, StudyType.Normal);
                HomePupil = Pupil(c5, Sex.Male, StudyType.Individual);
                MovedPupil = Pupil(c5, Sex.Female, StudyType.Normal);
                Pupil(NewClass(town, StudyYear, ClassType._6, c => c.Smena = SmenaType.Second), Sex.Female, StudyType.Normal);
                Pupil(NewClass(town, StudyYear, ClassType._10, c => c.ClassProfileType = ClassProfileType.PhysicsMath), Sex.Male, StudyType.Normal);
                Pupil(NewClass(town, StudyYear, ClassType._10, c => { }), Sex.Female, StudyType.Normal);
                Pupil(NewClass(village, StudyYear, ClassType._5, c => { }), Sex.Male, StudyType.Normal);
                Pupil(NewClass(correction, StudyYear, ClassType._5, c => c.CorrectionType = CorrectionClassType.Deaf), Sex.Female, StudyType.Normal);
                Pupil(NewClass(evening, StudyYear, ClassType._10, c => c.EducationFormType = EducationFormType.Evening), Sex.Male, StudyType.Normal);

                var librarian = new Job { PositionName = "Библиотекарь", JobGroup = JobGroupType.Uchitel };
                Container.SessionFactory.GetCurrentSession().Save(librarian);
                foreach (var education in new[] { EducationType.Высшее_педагогическое, EducationType.Среднее_специальное_педагогическое })
                {
                    var worker = new Worker { Ou = town, Education = education,
                                              Person = new Person(new Fio("Библиотекарь", education.ToString(), "")) { Sex = Sex.Female, BirthDate = new DateTime(1970, 1, 1) } };
                    Container.Get<IWorkerDao>().Save(worker);
                    Container.SessionFactory.GetCurrentSession().Save(new Stavka { Worker = worker, Job = librarian, Period = StudyYear.Period, StavkaPercent = 1 });
                }

                var move = new MoveToOtherClassOrder { OrderInfo = NewOrderInfo(town, StudyYear, OrderType.MoveClass, Date) };
                Container.Get<IOrderDao>().Save(move);
                Container.Get<IStudentToOrderDao>().Save(new StudentToOrder { Order = move, Student = MovedPupil });

                Pupil(NewClass(town, LastYear, ClassType._7, c => { }), Sex.Male, StudyType.Normal);
                var leave = new LeaveOuOrder { OrderInfo = NewOrderInfo(town, LastYear, OrderType.LeaveOuOrder, new DateTime(2010, 5, 20)),
                                               ReasonToPlace = new ReasonToPlaceType { LeavingReasonTypeForOSH = LeavingReasonTypeForOSH.N2 } };
                Container.SessionFactory.GetCurrentSession().Save(leave.ReasonToPlace);
                Container.Get<IOrderDao>().Save(leave);
                lastInClass.OrderOut = lastInOu.OrderOut = leave;
                lastInClass.Period = lastInOu.Period = new Period(LastYear.Period.BeginDate, leave.OrderInfo.OrderDate);
            }
        }

        private Ou NewOu(string name, OuClass ouClass, OuSubclass subclass, SettlementType settlement)
        {
            var ou = new Ou { OuName = name, OuShortName = name, KiasuoCode = name, IsActive = true, ApplicationServer = School,
                              Passport = new OuPassport { OuClass = ouClass, OuSubclass = subclass, SettlementType = settlement } };
            Container.Get<IOuDao>().Save(ou);
            Ous.Add(ou);
            return ou;
        }

        private SchoolClass NewClass(Ou ou, StudyYear year, ClassType type, Action<SchoolClass> set)
        {
            StudyPlan plan;
            if (!plans.TryGetValue(ou.OuName + year.YearNumber, out plan))
                Container.Get<IStudyPlanDao>().Save(plans[ou.OuName + year.YearNumber] = plan = new StudyPlan { Ou = ou, StudyYear = year });
            var schoolClass = new SchoolClass { StudyPlan = plan, Language = SchoolClass.Language, ClassType = type, Letter = "Б", Period = year.Period };
            set(schoolClass);
            Container.Get<ISchoolClassDao>().Save(schoolClass);
            return schoolClass;
        }

        private OrderInfo NewOrderInfo(Ou ou, StudyYear year, OrderType type, DateTime date)
        {
            return new OrderInfo { Number = type.ToString(), OrderDate = date, OrderType = type, Ou = ou, StudyYear = year };
        }

        private Student Pupil(SchoolClass schoolClass, Sex sex, StudyType studyType)
        {
            var ou = schoolClass.StudyPlan.Ou;
            var period = schoolClass.StudyPlan.StudyYear.Period;
            var enter = new EnterNewOrder { OrderInfo = NewOrderInfo(ou, schoolClass.StudyPlan.StudyYear, OrderType.EnterOldOrder, period.BeginDate.Value) };
            Container.Get<IOrderDao>().Save(enter);
            var student = new Student { NativeLanguage = SchoolClass.Language, OuId = ou.Id,
                                        Person = new Person(new Fio("Ученик", sex.ToString(), studyType.ToString())) { Sex = sex, BirthDate = new DateTime(1998, 1, 1) } };
            Container.Get<IStudentDao>().Save(student);
            Container.Get<IStudentToOrderDao>().Save(new StudentToOrder { Order = enter, Student = student });
            Container.Get<IStudentInOuDao>().Save(lastInOu = new StudentInOu { OrderIn = enter, Student = student, Ou = ou, Period = period, FirstClass = schoolClass, LastClass = schoolClass });
            Container.Get<IStudentInClassDao>().Save(lastInClass = new StudentInClass
                { OrderIn = enter, Student = student, SchoolClass = schoolClass, Period = period, ClassType = schoolClass.ClassType, StudyType = studyType });
            return student;
        }
    }

    public class EnumFormTests : IClassFixture<EnumFormRegion>
    {
        private readonly EnumFormRegion db;

        public EnumFormTests(EnumFormRegion db)
        {
            this.db = db;
        }

        [Fact]
        public void StudentTabelShowsTheClassAndTheOrderOfEachPupil()
        {
            db.Container.Get<ContextService>().Now = SchoolDatabase.Date;
            var tabel = db.Container.Get<StudentTabelReportGenerator>();
            var moved = Run((ous, year) => tabel.Generate(db.MovedPupil.Id, year.Id));
            Assert.Equal("5Б", moved.ClassText);
            Assert.Equal("", moved.YearResult);
            Assert.Equal("5*", Run((ous, year) => tabel.Generate(db.HomePupil.Id, year.Id)).ClassText);
        }

        [Fact]
        public void SvOneCountsOnlyHomeStudyAsIndividual()
        {
            var old = Run((ous, year) => (SV1Data) Gen<DB.Reports.Sv1.Sv1ReportGenerator>().Generate(ous, year));
            var sv1 = Run((ous, year) => (DtoSv1Report) Gen<DB.Reports2009.Sv1.Sv1ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(0, old.Table3.Lines.Sum(l => l.IndividualStudents));
            Assert.Equal(0, sv1.Table3.Lines.Sum(l => l.IndividualStudents));
        }

        [Fact]
        public void OshOneOldCountsTheHomePupilOnRowTwentyOne()
        {
            var osh1 = Run((ous, year) => (OSH1ReportSerializableData) Gen<OSH1ReportGenerator>().Generate(new List<Ou> { ous[0] }, year));
            Assert.Equal(1, osh1.T4EnhData.T4_21);
        }

        [Fact]
        public void RikSeventySixOldCountsShiftsAndHomeStudy()
        {
            var rik76 = Run((ous, year) => (Rik76SerializableData) Gen<DB.Reports.Rik76.Rik76ReportGenerator>().Generate(ous, year));
            var rows = rik76.Table1.Concat(rik76.Table1_4).ToDictionary(r => r.NumberOfRow.Trim());
            Assert.Equal(1, rows["35"].QuantityOfCityOu + rows["35"].QuantityOfvillageOu);
            Assert.Equal(1, rows["37"].QuantityOfCityOu);
            Assert.Equal(1, rows["39"].QuantityOfCityOu);
        }

        [Fact]
        public void RikSeventySixCountsHomeStudyAndVillageSchools()
        {
            var rik76 = Run((ous, year) => (DtoRik76Report) Gen<DB.Reports2009.Rik76.Rik76ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(1, rik76.Table12Bottom.Single(r => r.RowNum == "24").Itogo);
            Assert.Equal(1, rik76.Table11.Single(r => r.RowNum == "19").OuCity);
            Assert.Equal(0, rik76.Table11.Single(r => r.RowNum == "19").OuVillage);
        }

        [Fact]
        public void DFourCountsGeneralSchoolsInTheirColumn()
        {
            var d4 = Run((ous, year) => (DtoD4ReportData) Gen<D4Report2009Generator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(1, d4.Tables[0].Lines[0].CommonSchool);
            Assert.Equal(1, d4.Tables[1].Lines[0].CommonSchool);
        }

        [Fact]
        public void DNineLeavesTheCorrectionSchoolOutOfTheDaySchoolClasses()
        {
            var d9 = Run((ous, year) => (D9Data) Gen<D9ReportGenerator>().Generate(ous, year));
            var line40 = d9.Tables[1].Lines.Cast<D9Table1ALine>().Single(l => l.LineNumber == "40");
            Assert.Equal(0, line40.Class.Sum());
        }

        [Fact]
        public void DEightLeavesTheClassWithoutAProfileOut()
        {
            var d8 = Run((ous, year) => (DtoD8Report) Gen<D8ReportGenerator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(0, d8.Table6.Single(r => r.RowNum == "03").StudentsCount);
            Assert.Equal(1, d8.Table6.Single(r => r.RowNum == "07").StudentsCount);
            Assert.Equal(1, d8.Table6.Single(r => r.RowNum == "01").StudentsCount);
        }

        [Fact]
        public void OshOneCountsProfilesAndTheLeaver()
        {
            var osh1 = Run((ous, year) => (DtoOSH1ReportSerializableData) Gen<OSH1Report2009Generator>().Generate(new List<Ou> { ous[0] }, year, SchoolDatabase.Date));
            Assert.Equal(0, osh1.T18Data.Single(r => r.T18_2 == "03").T18_3);
            Assert.Equal(1, osh1.T18Data.Single(r => r.T18_2 == "01").T18_3);
            Assert.Equal(1, osh1.T15Data.Single(r => r.T15_2 == "03").T15_4);
        }

        [Fact]
        public void RikEightyThreeCountsWorkersWithHigherAndSecondaryEducation()
        {
            var rik83 = Run((ous, year) => (Rik83Data) Gen<Rik83ReportGenerator>().Generate(ous, year));
            var librarians = rik83.T1.Single(r => r.Title.StartsWith("библиотекарей"));
            Assert.Equal(1, librarians.Col6);
            Assert.Equal(1, librarians.Col8);
            Assert.Equal(1, librarians.Col9);
        }

        [Fact]
        public void DTwelveCountsTheLeaverOnHisReasonRow()
        {
            var d12 = Run((ous, year) => (D12SerializableData) Gen<D12ReportGenerator>().Generate(ous, year));
            var d12New = Run((ous, year) => (DtoD12SerializableData) Gen<D12Report2009Generator>().Generate(ous, year, SchoolDatabase.Date));
            Assert.Equal(15, d12.Table.Count);
            Assert.Equal(1, d12.Table.Single(r => r.D12_2 == "03").D12_4);
            Assert.Equal(1, d12New.Table.Single(r => r.D12_2 == "03").D12_4);
        }

        private T Gen<T>()
        {
            return (T) db.Container.Get<ReportService>().Generators.Single(g => g.GetType() == typeof(T));
        }

        private T Run<T>(Func<IList<Ou>, StudyYear, T> generate)
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ous = db.Ous.Select(ou => db.Container.Get<IOuDao>().Get(ou.Id)).ToList();
                return generate(ous, db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id));
            }
        }
    }
}
