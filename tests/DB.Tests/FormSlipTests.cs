/*
 * Checks single cells of many report generators, both old and 2009 versions, against schools built
 * inside each test. Each test opens one database context and builds its own data: schools with
 * NewOu, classes and pupils with NewClass and AddPupil, workers with NewWorker, and school
 * properties through the DAO. It then runs one generator and asserts on the result. The shared
 * SchoolDatabase fixture supplies the container, the application server, the study years and the
 * shared school; a few tests use that school's reports as input to Sum. The helpers save through
 * DAOs and are called only inside such a context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.ClassRukSubv;
using Contracts.DTO.Reports.D4;
using Contracts.DTO.Reports.Xsd;
using Contracts.DTO.Reports2009.D6;
using Contracts.DTO.Reports2009.D9;
using Contracts.DTO.Reports2009.Rik76;
using Contracts.DTO.Reports2009.Rik83;
using Contracts.DTO.Reports2009.Sv1;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DB.Reports.ClassRuk;
using DB.Reports.ClassRukSubv;
using DB.Reports.D4;
using DB.Reports2009.D6;
using DB.Reports2009.D9;
using DB.Reports2009.Rik76;
using DB.Reports2009.Rik83;
using DB.Services.Impl;
using Xunit;

namespace DB.Tests
{
    /// <summary>
    /// The form generators give the figures their row texts mean. Each test seeds its own
    /// schools, so the shared school's counts stay as they are.
    /// </summary>
    public class FormSlipTests : IClassFixture<SchoolDatabase>
    {
        /// <summary>
        /// The school year from 1 September 2010 to 31 August 2011, used as the default period of
        /// classes and pupils.
        /// </summary>
        private static readonly Period Year = new Period(new DateTime(2010, 9, 1), new DateTime(2011, 8, 31));
        private readonly SchoolDatabase db;

        public FormSlipTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Saves a town school of the given class and subclass. Its name is Школа followed by the
        /// class name, so two schools of one class get the same name. ControlForms starts empty.
        /// </summary>
        private Ou NewOu(OuClass ouClass, OuSubclass subclass)
        {
            var ou = new Ou { OuName = "Школа " + ouClass, OuShortName = ouClass.ToString(), IsActive = true, ApplicationServer = db.School,
                              Passport = new OuPassport { OuClass = ouClass, OuSubclass = subclass, SettlementType = SettlementType.Town,
                                                          ControlForms = new Dictionary<SelfGovernmentType, OuControlForm>() } };
            db.Container.Get<IOuDao>().Save(ou);
            return ou;
        }

        /// <summary>
        /// Creates a fresh study plan for each class, saves the class with letter Б over Year, then
        /// adds one pupil for each sex given, in that order. The master may be null.
        /// </summary>
        private SchoolClass NewClass(Ou ou, ClassType type, Worker master, params Sex[] pupils)
        {
            var plan = new StudyPlan { Ou = ou, StudyYear = db.StudyYear };
            db.Container.Get<IStudyPlanDao>().Save(plan);
            var schoolClass = new SchoolClass { StudyPlan = plan, Language = db.SchoolClass.Language, ClassType = type, Letter = "Б", Period = Year, ClassMaster = master };
            db.Container.Get<ISchoolClassDao>().Save(schoolClass);
            foreach (var sex in pupils)
                AddPupil(schoolClass, sex, Year);
            return schoolClass;
        }

        /// <summary>
        /// Saves a student with school and class records over the given period; no enter order and
        /// no study type are set. The class record is returned so callers can set its exit order.
        /// </summary>
        private StudentInClass AddPupil(SchoolClass schoolClass, Sex sex, Period period)
        {
            var student = new Student { NativeLanguage = schoolClass.Language, OuId = schoolClass.StudyPlan.Ou.Id,
                                        Person = new Person(new Fio("Сидоров", "Иван", "Ильич")) { Sex = sex, BirthDate = new DateTime(2002, 5, 1) } };
            db.Container.Get<IStudentDao>().Save(student);
            db.Container.Get<IStudentInOuDao>().Save(new StudentInOu { Student = student, Ou = schoolClass.StudyPlan.Ou, Period = period, FirstClass = schoolClass, LastClass = schoolClass });
            var inClass = new StudentInClass { Student = student, SchoolClass = schoolClass, Period = period, ClassType = schoolClass.ClassType };
            db.Container.Get<IStudentInClassDao>().Save(inClass);
            return inClass;
        }

        /// <summary>
        /// A female worker with no stavka.
        /// </summary>
        private Worker NewWorker(Ou ou)
        {
            var worker = new Worker { Ou = ou, Person = new Person(new Fio("Учителева", "Мария", "Петровна")) { Sex = Sex.Female, BirthDate = new DateTime(1970, 1, 1) } };
            db.Container.Get<IWorkerDao>().Save(worker);
            return worker;
        }

        // Reports/ClassRuk, ClassRukSubv

        [Fact]
        public void ClassRukCountsThePupilsOnTheReportDate()
        {
            // The class report reads the school and the current date from the context service.
            var context = db.Container.Get<ContextService>();
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.СommonEducation, OuSubclass.Complete);
                // A 7th class with one boy enrolled for the whole year.
                var schoolClass = NewClass(ou, ClassType._7, NewWorker(ou), Sex.Male);
                // A girl whose period ends on 31 December 2010, before the Now set below.
                AddPupil(schoolClass, Sex.Female, new Period(Year.BeginDate, new DateTime(2010, 12, 31)));
                // The generator gets no school list; it takes the school from OuId.
                context.OuId = ou.Id;
                context.Now = new DateTime(2011, 3, 1);

                var report = db.Container.Get<ClassRukReportGenerator>().Generate(false, null, SchoolDatabase.Date);

                // Two pupils are expected in the single row, the girl included.
                Assert.Equal(2, report.InfoList.Single().QuantityOfStudent);
            }
        }

        [Fact]
        public void ClassRukSubvPutsASmallCorrectionClassInTheSixColumn()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.COMMON, OuSubclass.Complete);
                var schoolClass = NewClass(ou, ClassType._3, NewWorker(ou), Sex.Male, Sex.Male, Sex.Female);
                // The correction type is set after the class was saved, changing the class in
                // place within the open context.
                schoolClass.CorrectionType = CorrectionClassType.MentallyRetarded;

                var report = (ClassRukSubvReportData) db.Container.Get<ClassRukSubvReportGenerator>().Generate(new List<Ou> { ou }, SchoolDatabase.Date);

                // Rows 3 and 6 of the city table each show one class master in the SpecialOu6
                // column; row 12 shows none in SpecialOu12.
                Assert.Equal("1", report.CityTable[3].SpecialOu6.NumberOfClassMasters);
                Assert.Equal("1", report.CityTable[6].SpecialOu6.NumberOfClassMasters);
                Assert.Equal("0", report.CityTable[12].SpecialOu12.NumberOfClassMasters);
            }
        }

        // Reports/D4

        [Fact]
        public void OldD4BooksRowReadsTheBookCount()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.СommonEducation, OuSubclass.СommonEducationInstitutions);
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                // The library flag and the book count are both saved for the current study year.
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ou, OuPropertyType.HasLibrary) { OuData = "да", StudyYear = year });
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ou, OuPropertyType.LibraryBooksCount) { OuData = "12500", StudyYear = year });

                var report = (D4ReportData) db.Container.Get<D4ReportGenerator>().Generate(new List<Ou> { ou }, year);

                // The books row shows 12500 books as 12.5, that is, in thousands.
                var books = report.Table.Single(l => l.Name.StartsWith("в них количество книг"));
                Assert.Equal(12.5, books.CityAndVillage.FullSchools);
            }
        }

        // Reports/Sv1

        [Fact]
        public void OldSv1AddsTheTeachersForYouthOfEverySchool()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                // Two evening schools of different subclasses, with 3 and 4 teachers for youth
                // groups.
                var ous = new List<Ou> { NewOu(OuClass.EveningCommonEducation, OuSubclass.Evening), NewOu(OuClass.EveningCommonEducation, OuSubclass.OpenSchool) };
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ous[0], OuPropertyType.TeachersForYouthGroups) { OuData = "3", StudyYear = year });
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ous[1], OuPropertyType.TeachersForYouthGroups) { OuData = "4", StudyYear = year });

                var report = (SV1Data) db.Container.Get<DB.Reports.Sv1.Sv1ReportGenerator>().Generate(ous, year);

                // 3 + 4 = 7 across both schools.
                Assert.Equal(7, report.Table1.TeachersForYouth);
                // Rows 6, 8 and 9 of part 1, read at index n - 1, count 1, 0 and 1 schools.
                Assert.Equal(new[] { 1, 0, 1 }, new[] { 6, 8, 9 }.Select(n => report.Table1.Part1[n - 1].OuNumber));
            }
        }

        // Reports2009/D6, D9, Rik76, Sv1

        [Fact]
        public void D6TakesThePrimarySchools()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.СommonEducation, OuSubclass.СommonEducationInstitutions_PrimarySchool);
                // A 3rd class without a class master, holding a boy and a girl.
                NewClass(ou, ClassType._3, null, Sex.Male, Sex.Female);
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                // A school with no passport at all is passed together with the primary school.
                var withoutPassport = new Ou { OuName = "Новая школа", OuShortName = "Новая", IsActive = true, ApplicationServer = db.School };
                db.Container.Get<IOuDao>().Save(withoutPassport);

                var report = (DtoD6Report) db.Container.Get<D6ReportGenerator>().Generate(new List<Ou> { ou, withoutPassport }, year, SchoolDatabase.Date);

                // One school in table 3.1 and two pupils in table 4.1.
                Assert.Equal(1, report.Table31[0].Col3);
                Assert.Equal(2, report.Table41[0].Col3);
                // Summing the report with itself doubles the pupil count from 2 to 4.
                var sum = (DtoD6Report) db.Container.Get<D6ReportGenerator>().Sum(new List<DtoReport> { report, report });
                Assert.Equal(4, sum.Table41[0].Col3);
                // The reference rows of table 3 after the doubled sum.
                Assert.Equal(new[] { 2, 2, 0, 2 }, sum.Table3Spravka.Select(r => r.Value));
                // The old D6 generator gets only the primary school; summing its report with
                // itself also gives 4.
                var old = db.Container.Get<DB.Reports.D6.D6ReportGenerator>().Generate(new List<Ou> { ou }, year);
                Assert.Equal(4, ((Contracts.DTO.Reports.D6.D6Report) db.Container.Get<DB.Reports.D6.D6ReportGenerator>().Sum(new List<DtoReport> { old, old })).Table41[0].Col3);
            }
        }


        [Fact]
        public void D9SumAddsTheMedicalHelpAndBlindTotalsOfEverySchool()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                var generator = db.Container.Get<D9Report2009Generator>();
                // Both reports are built from the shared school, then some fields are set by hand
                // so the sum can be checked.
                var ous = new List<Ou> { db.Container.Get<IOuDao>().Get(db.Ou.Id) };
                var first = (DtoD9Data) generator.Generate(ous, year, SchoolDatabase.Date);
                var second = (DtoD9Data) generator.Generate(ous, year, SchoolDatabase.Date);
                first.OuMedicalHelp = 1;
                first.StudentsMedicalHelp = 12;
                second.OuMedicalHelp = 2;
                second.blindInPartiallyBlindSchools = 3;

                var sum = (DtoD9Data) generator.Sum(new List<DtoReport> { first, second });

                // 1 + 2 medical-help schools give 3. The 12 and the 3 each come from the one
                // report that set that field.
                Assert.Equal(3, sum.OuMedicalHelp);
                Assert.Equal(12, sum.StudentsMedicalHelp);
                Assert.Equal(3, sum.blindInPartiallyBlindSchools);
            }
        }

        [Fact]
        public void D9LeavesOrphanSchoolsOutOfLineTenAndSchoolsWithoutPlansOutOfTheirClasses()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                // A residential school for blind children with one boy.
                var orphan = NewOu(OuClass.Special, OuSubclass.ResidentialSchoolForBlindChildren);
                NewClass(orphan, ClassType._5, null, Sex.Male);
                // A boarding school for blind children with two pupils, and both class-5 day-pupil
                // properties set to 1.
                var blind = NewOu(OuClass.Special, OuSubclass.InternatForBlindChildren);
                NewClass(blind, ClassType._5, null, Sex.Male, Sex.Female);
                foreach (var dayPupils in new[] { OuPropertyType.Prihods_Class5, OuPropertyType.PrihodStudying5 })
                    db.Container.Get<IOuPropertyDao>().Save(new OuProperty(blind, dayPupils) { OuData = "1", StudyYear = year });
                // Two RVN schools, of which only this one has a class.
                var rvn = NewOu(OuClass.RVN, OuSubclass.Complete);
                NewClass(rvn, ClassType._5, null, Sex.Male);
                // The last three schools get no classes.
                var ous = new List<Ou> { orphan, blind, rvn, NewOu(OuClass.RVN, OuSubclass.Complete), NewOu(OuClass.GeneralEducations, OuSubclass.InterSchoolForBlindChildren),
                                     NewOu(OuClass.Preschool, OuSubclass.SpecializedEducationEducationalInstitutions_PMSC) };

                var report = (DtoD9Data) db.Container.Get<D9Report2009Generator>().Generate(ous, year, SchoolDatabase.Date);
                var old = (Contracts.DTO.Reports.D9.D9Data) db.Container.Get<DB.Reports.D9.D9ReportGenerator>().Generate(ous, year);

                Assert.Equal(2, report.Tables[0].Lines.Cast<Contracts.DTO.Reports2009.D9.Table1.DtoD9Table1Line>().Single(l => l.LineNumber == "10").schoolNumber);
                Assert.Equal(1, report.Tables[0].Lines.Cast<Contracts.DTO.Reports2009.D9.Table1.DtoD9Table1Line>().Single(l => l.LineNumber == "14").schoolNumber);
                Assert.Equal(0, report.Tables[1].Lines.Cast<Contracts.DTO.Reports2009.D9.Table1A.DtoD9Table1ALine>().Single(l => l.LineNumber == "39").mentallyRetarded);
                Assert.Equal(1, report.OuMedicalHelp);
                Assert.Equal(1, old.Tables[0].Lines.Cast<Contracts.DTO.Reports.D9.Table1.D9Table1Line>().Single(l => l.LineNumber == "10").schoolNumber);
                Assert.Equal(0, old.Tables[1].Lines.Cast<Contracts.DTO.Reports.D9.Table1A.D9Table1ALine>().Single(l => l.LineNumber == "39").mentallyRetarded);
            }
        }

        [Fact]
        public void Rik76CountsTheGirlsAndTheQualificationsOfTheYear()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.SpecializedEducation, OuSubclass.SpecializedEducationEducationalInstitutions_Mensch);
                // Two girls and a boy in a 3rd class.
                NewClass(ou, ClassType._3, null, Sex.Female, Sex.Female, Sex.Male);
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                // The qualification is saved as 5 for the current year and as 7 for 2009. Only the
                // 5 shows, in row 03 of table 13.
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ou, OuPropertyType.Qualification1q) { OuData = "5", StudyYear = year });
                db.Container.Get<IOuPropertyDao>().Save(new OuProperty(ou, OuPropertyType.Qualification1q) { OuData = "7", StudyYear = db.Container.Get<IStudyYearDao>().GetYearForNumber(2009) });

                var report = (DtoRik76Report) db.Container.Get<Rik76ReportGenerator>().Generate(new List<Ou> { ou }, year, SchoolDatabase.Date);

                // The age-8 row of section 5 and row 08 of section 4 each count the two girls.
                Assert.Equal(2, report.Razdel5.Single(r => r.Years == 8).CityGirls);
                Assert.Equal(2, report.Razdel4.Single(r => r.RowNum == "08").Girls);
                Assert.Equal(5, report.Table13.Single(r => r.RowNum == "03").OuCity);
            }
        }

        [Fact]
        public void Sv1NumbersTheExtraLanguageRowsWithTwoDigits()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                // A new language with inner id 30, saved through the session before the class
                // refers to it.
                var german = new LanguageType { Text = "Немецкий", InnerId = 30 };
                db.Container.SessionFactory.GetCurrentSession().Save(german);
                var ou = NewOu(OuClass.EveningCommonEducation, OuSubclass.Evening);
                // The language is set on the class after the class was saved.
                NewClass(ou, ClassType._10, null, Sex.Male).Language = german;
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);

                var report = (DtoSv1Report) db.Container.Get<DB.Reports2009.Sv1.Sv1ReportGenerator>().Generate(new List<Ou> { ou }, year, SchoolDatabase.Date);

                // The extra language row is numbered 09, with a leading zero.
                Assert.Equal("09", report.Table5.Single(l => l.Name == "Немецкий").LineNumber);
            }
        }

        [Fact]
        public void Sv1FinishersAreThoseOfEveningSchoolsAndEveningClasses()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                var last = db.Container.Get<IStudyYearDao>().Get(db.PreviousYear.Id);
                // A day school and an evening school, each given the same kind of graduate.
                var ous = new List<Ou> { NewOu(OuClass.СommonEducation, OuSubclass.Complete), NewOu(OuClass.EveningCommonEducation, OuSubclass.Evening) };
                foreach (var ou in ous)
                {
                    // A plan and a 9В class for the previous year, then a boy whose class record
                    // takes a basic-school graduation order dated 20 June 2010.
                    var plan = new StudyPlan { Ou = ou, StudyYear = last };
                    db.Container.Get<IStudyPlanDao>().Save(plan);
                    var dayClass = new SchoolClass { StudyPlan = plan, Language = db.SchoolClass.Language, ClassType = ClassType._9, Letter = "В", Period = last.Period };
                    db.Container.Get<ISchoolClassDao>().Save(dayClass);
                    var graduation = new BaseOuOutOrder { OrderInfo = new OrderInfo { Number = "9", OrderDate = new DateTime(2010, 6, 20), OrderType = OrderType.BasicShoolOutOrder, Ou = ou, StudyYear = last } };
                    db.Container.Get<IOrderDao>().Save(graduation);
                    // OrderOut is set after AddPupil has saved the record.
                    AddPupil(dayClass, Sex.Male, last.Period).OrderOut = graduation;
                }
                // Flush writes the pending changes, the OrderOut values among them, to the
                // database before the generator reads.
                db.Container.SessionFactory.GetCurrentSession().Flush();

                var report = (DtoSv1Report) db.Container.Get<DB.Reports2009.Sv1.Sv1ReportGenerator>().Generate(ous, year, SchoolDatabase.Date);

                // One 9th-grade finisher is expected from the two graduates.
                Assert.Equal(1, report.Table4.Finished9);
            }
        }

        // Reports2009/Rik83, ReportSum

        [Fact]
        public void Rik83CountsAWorkerWithoutCategoryOrRating()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.СommonEducation, OuSubclass.Complete);
                // A director job saved with the explicit id 9001.
                var job = new Job { PositionName = "Директор", JobGroup = JobGroupType.Director };
                db.Container.SessionFactory.GetCurrentSession().Save(job, 9001L);
                // Main job at full rate from 1 September 2005 with no end date; the stavka sets no
                // category or rating.
                db.Container.Get<IStavkaDao>().Save(new Stavka { Worker = NewWorker(ou), Job = job, JobType = JobType.Main, StavkaPercent = 1,
                                                               Period = new Period(new DateTime(2005, 9, 1), null) });
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);

                var report = (DtoRik83Report) db.Container.Get<Rik83ReportGenerator>().Generate(new List<Ou> { ou }, year, SchoolDatabase.Date);

                // Row 2 of part 1 counts the worker once in its total and once among workers
                // without qualification.
                Assert.Equal(1, report.TablePart1[2].Total);
                Assert.Equal(1, report.TablePart1[2].QualificationNo);
            }
        }

        [Fact]
        public void Rik83HelpersListAWorkerWhoseStavkaHasNoRating()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var ou = NewOu(OuClass.СommonEducation, OuSubclass.Complete);
                // The teacher job comes from the dictionary, and the stavka sets no rating.
                db.Container.Get<IStavkaDao>().Save(new Stavka { Worker = NewWorker(ou), Job = db.Container.Get<IDictionaryDao>().GetJob(Job.InnerIdValue.Teacher),
                                                               JobType = JobType.Main, StavkaPercent = 1, Period = Year });
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);

                var helpers = db.Container.Get<Rik83ReportGenerator>().GetRik83Helpers(new List<Ou> { ou }, year, SchoolDatabase.Date);

                // Assert.Single checks that there is exactly one helper and returns it.
                Assert.Equal("Учитель", Assert.Single(helpers).Job);
            }
        }

        [Fact]
        public void SumOrsTheFlagsOfTheReports()
        {
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                var year = db.Container.Get<IStudyYearDao>().Get(db.StudyYear.Id);
                var generator = db.Container.Get<Rik83ReportGenerator>();
                var ous = new List<Ou> { db.Container.Get<IOuDao>().Get(db.Ou.Id) };
                // Both reports come from the shared school and are then changed by hand: the first
                // hides medics, and the nurse counts are set to 1 and 2.
                var first = (DtoRik83Report) generator.Generate(ous, year, SchoolDatabase.Date);
                var second = (DtoRik83Report) generator.Generate(ous, year, SchoolDatabase.Date);
                first.ShowMedics = false;
                first.Nurses = 1;
                second.Nurses = 2;

                var sum = (DtoRik83Report) generator.Sum(new List<DtoReport> { first, second });

                // The summed flag is true although the first report's flag is false; the nurses
                // add up to 3.
                Assert.True(sum.ShowMedics);
                Assert.Equal(3, sum.Nurses);
            }
        }
    }
}
