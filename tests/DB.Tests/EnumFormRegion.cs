/*
 * Builds a full region in the test database beside the shared school, for the report tests. The
 * constructor seeds it all inside one database context: four schools with their properties,
 * classes with one pupil each, workers with stavki, a move order and two leavers of the previous
 * year. NewOu, NewClass and Pupil each save what they build. Pupil also keeps the pupil's newest
 * school and class records in two fields, and the leaver loop closes those records right after
 * each call. Schools are listed in Ous in the order they were made, so tests can take the town
 * school as the first one.
 */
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

namespace DB.Tests
{
    /// <summary>
    /// A region beside the shared school: a town general school (120 canteen seats, 30
    /// classrooms, a club of 5 pupils with its other cells blank, 12 computers on the Internet;
    /// 5Б first shift with two boys, an invalid taught in the class and one taught individually at
    /// home, and a girl; 6Б second shift; 10А physics-maths and 10Б without a profile; two 7Б pupils of last year who left in
    /// May, one of them to another school; two librarians, one with higher and one with secondary
    /// special education; a director and a deputy, fixed jobs 1 and 80, with teaching
    /// experience), a village general school, a correction school with a correction class and a
    /// defectologist, and an evening school with an evening class.
    /// </summary>
    public class EnumFormRegion : SchoolDatabase
    {
        /// <summary>
        /// Filled by NewOu in the order the schools were made: town, village, correction, evening.
        /// Tests rely on index 0 being the town school.
        /// </summary>
        public readonly List<Ou> Ous = new List<Ou>();
        /// <summary>
        /// The 2009 study year. Single throws if there is no such year or more than one. Last
        /// year's 7Б class and both leave orders are filed under it.
        /// </summary>
        public StudyYear LastYear;
        /// <summary>
        /// Kept so tests can ask for reports on these two pupils by id.
        /// </summary>
        public Student HomePupil, MovedPupil;
        /// <summary>
        /// One study plan per school and year, keyed by the school name followed by the year
        /// number, so classes of the same school and year share a plan.
        /// </summary>
        private readonly Dictionary<string, StudyPlan> plans = new Dictionary<string, StudyPlan>();
        /// <summary>
        /// Set by every call to Pupil. The leaver loop changes the records of the pupil just added,
        /// so Pupil must be called immediately before those changes.
        /// </summary>
        private StudentInOu lastInOu;
        private StudentInClass lastInClass;

        public EnumFormRegion()
        {
            // All seeding happens inside this one context, which is disposed when the block ends.
            using (Container.Get<IOuDao>().InitializeDbContext())
            {
                LastYear = Container.Get<IStudyYearDao>().GetAll().Single(y => y.YearNumber == 2009);
                // Each call saves the school and appends it to Ous.
                var town = NewOu("СОШ 2", OuClass.СommonEducation, OuSubclass.Complete, SettlementType.Town);
                var village = NewOu("СОШ 3", OuClass.СommonEducation, OuSubclass.Complete, SettlementType.Village);
                var correction = NewOu("СКОШ", OuClass.СпециальнаяКоррекционнаяШкола, OuSubclass.Complete, SettlementType.Town);
                var evening = NewOu("ВСОШ 2", OuClass.EveningCommonEducation, OuSubclass.Evening, SettlementType.Town);
                // Canteen seats get 120 and classroom count gets 30; the conditional picks the
                // value by property type.
                foreach (var seats in new[] { OuPropertyType.SeatsInCanteen, OuPropertyType.ClassRoomCount })
                    Container.Get<IOuPropertyDao>().Save(new OuProperty(town, seats) { OuData = seats == OuPropertyType.SeatsInCanteen ? "120" : "30", StudyYear = StudyYear });
                // The Internet flag and the computer count. The old OSH-1 test expects exactly
                // these two values, in this order.
                Container.Get<IOuPropertyDao>().Save(new OuProperty(town, OuPropertyType.IsOsAndInternetUse) { OuData = "да", StudyYear = StudyYear });
                Container.Get<IOuPropertyDao>().Save(new OuProperty(town, OuPropertyType.InternetConnectedCount) { OuData = "12", StudyYear = StudyYear });
                // Club cell A gets 5 pupils and cell B is saved blank.
                foreach (var club in new[] { OuPropertyType.OSH1_2009_14_2_A, OuPropertyType.OSH1_2009_14_2_B })
                    Container.Get<IOuPropertyDao>().Save(new OuProperty(town, club) { OuData = club == OuPropertyType.OSH1_2009_14_2_A ? "5" : "", StudyYear = StudyYear });

                var c5 = NewClass(town, StudyYear, ClassType._5, c => c.Smena = SmenaType.First);
                // The invalid type is saved before the deviation that refers to it is attached to
                // the first boy.
                var invalid = new InvalidType { Text = "Инвалид детства" };
                Container.SessionFactory.GetCurrentSession().Save(invalid);
                // This boy is taught in the class, with Normal study type, and is the only pupil
                // given a deviation in this region.
                Pupil(c5, Sex.Male, StudyType.Normal).Deviation = new Deviation { Invalid = invalid };
                // Individual study type marks the pupil taught at home.
                HomePupil = Pupil(c5, Sex.Male, StudyType.Individual);
                // This girl is later named on the move order.
                MovedPupil = Pupil(c5, Sex.Female, StudyType.Normal);
                Pupil(NewClass(town, StudyYear, ClassType._6, c => c.Smena = SmenaType.Second), Sex.Female, StudyType.Normal);
                Pupil(NewClass(town, StudyYear, ClassType._10, c => c.ClassProfileType = ClassProfileType.PhysicsMath), Sex.Male, StudyType.Normal);
                // An empty setter leaves the class without a profile.
                Pupil(NewClass(town, StudyYear, ClassType._10, c => { }), Sex.Female, StudyType.Normal);
                Pupil(NewClass(village, StudyYear, ClassType._5, c => { }), Sex.Male, StudyType.Normal);
                Pupil(NewClass(correction, StudyYear, ClassType._5, c => c.CorrectionType = CorrectionClassType.Deaf), Sex.Female, StudyType.Normal);
                Pupil(NewClass(evening, StudyYear, ClassType._10, c => c.EducationFormType = EducationFormType.Evening), Sex.Male, StudyType.Normal);

                // Saved directly through the session before the stavki that refer to it.
                var librarian = new Job { PositionName = "Библиотекарь", JobGroup = JobGroupType.Uchitel };
                Container.SessionFactory.GetCurrentSession().Save(librarian);
                // One librarian for each education level. The level's name goes into the person's
                // name, so the two librarians differ.
                foreach (var education in new[] { EducationType.Высшее_педагогическое, EducationType.Среднее_специальное_педагогическое })
                {
                    var worker = new Worker { Ou = town, Education = education,
                                              Person = new Person(new Fio("Библиотекарь", education.ToString(), "")) { Sex = Sex.Female, BirthDate = new DateTime(1970, 1, 1) } };
                    Container.Get<IWorkerDao>().Save(worker);
                    // Full rate over the current study year's period.
                    Container.SessionFactory.GetCurrentSession().Save(new Stavka { Worker = worker, Job = librarian, Period = StudyYear.Period, StavkaPercent = 1 });
                }
                var defectologist = new Worker { Ou = correction, Person = new Person(new Fio("Дефектолог", "Ольга", "")) { Sex = Sex.Female, BirthDate = new DateTime(1970, 1, 1) } };
                Container.Get<IWorkerDao>().Save(defectologist);
                var defectologistJob = new Job { PositionName = "Учитель-дефектолог", JobGroup = JobGroupType.Uchitel };
                Container.SessionFactory.GetCurrentSession().Save(defectologistJob);
                Container.SessionFactory.GetCurrentSession().Save(new Stavka { Worker = defectologist, Job = defectologistJob, Period = StudyYear.Period, StavkaPercent = 1 });
                // The director and deputy jobs are not created here; they are taken from the
                // dictionary by their fixed inner ids.
                foreach (var jobId in new[] { Job.InnerIdValue.Director, Job.InnerIdValue.ZamDirectoraUVR })
                {
                    var head = new Worker { Ou = town, Person = new Person(new Fio("Руководитель", jobId.ToString(), "")) { Sex = Sex.Male, BirthDate = new DateTime(1970, 1, 1) } };
                    Container.Get<IWorkerDao>().Save(head);
                    // The teaching job of the experience record is dated SchoolDatabase.Date
                    // before the record is saved.
                    var stazh = head.CreateStazh();
                    stazh.TeachingJob.RecordDate = Date;
                    Container.SessionFactory.GetCurrentSession().Save(stazh);
                    Container.SessionFactory.GetCurrentSession().Save(new Stavka { Worker = head, Job = Container.Get<IDictionaryDao>().GetJob(jobId), Period = StudyYear.Period, StavkaPercent = 1 });
                }

                // The move order is only linked to the girl; her class and school records are left
                // as they are.
                var move = new MoveToOtherClassOrder { OrderInfo = NewOrderInfo(town, StudyYear, OrderType.MoveClass, Date) };
                Container.Get<IOrderDao>().Save(move);
                Container.Get<IStudentToOrderDao>().Save(new StudentToOrder { Order = move, Student = MovedPupil });

                var last7 = NewClass(town, LastYear, ClassType._7, c => { });
                // Two leavers. The first has only the code N2; the second leaves for another
                // school and also carries the transfer reason type.
                foreach (var reason in new[] { new ReasonToPlaceType { LeavingReasonTypeForOSH = LeavingReasonTypeForOSH.N2 },
                                               new ReasonToPlaceType { LeavingReasonTypeForOSH = LeavingReasonTypeForOSH.ToOtherSchool, LeavingReasonType = LeavingReasonType.Переход } })
                {
                    // Sets lastInOu and lastInClass to this boy's records, which the last two
                    // lines of the loop change.
                    Pupil(last7, Sex.Male, StudyType.Normal);
                    // Dated 20 May 2010 and filed under LastYear.
                    var leave = new LeaveOuOrder { OrderInfo = NewOrderInfo(town, LastYear, OrderType.LeaveOuOrder, new DateTime(2010, 5, 20)), ReasonToPlace = reason };
                    // The reason is saved first because the order refers to it.
                    Container.SessionFactory.GetCurrentSession().Save(leave.ReasonToPlace);
                    Container.Get<IOrderDao>().Save(leave);
                    // Both of the boy's records were already saved by Pupil; here they are changed
                    // in place to take the leave order as their exit order.
                    lastInClass.OrderOut = lastInOu.OrderOut = leave;
                    // The period runs from the start of LastYear to the order date, so it ends on
                    // 20 May 2010.
                    lastInClass.Period = lastInOu.Period = new Period(LastYear.Period.BeginDate, leave.OrderInfo.OrderDate);
                }
            }
        }

        /// <summary>
        /// The name also serves as the short name and the code. Every school belongs to the shared
        /// school's application server.
        /// </summary>
        private Ou NewOu(string name, OuClass ouClass, OuSubclass subclass, SettlementType settlement)
        {
            var ou = new Ou { OuName = name, OuShortName = name, KiasuoCode = name, IsActive = true, ApplicationServer = School,
                              Passport = new OuPassport { OuClass = ouClass, OuSubclass = subclass, SettlementType = settlement } };
            Container.Get<IOuDao>().Save(ou);
            Ous.Add(ou);
            return ou;
        }

        /// <summary>
        /// Reuses or creates the plan for the school and year, then builds a class with letter Б
        /// over the year's period. The caller's setter runs before the save, so its changes are
        /// saved with the class.
        /// </summary>
        private SchoolClass NewClass(Ou ou, StudyYear year, ClassType type, Action<SchoolClass> set)
        {
            StudyPlan plan;
            // Example: school СОШ 2 and year 2009 give the key СОШ 22009.
            if (!plans.TryGetValue(ou.OuName + year.YearNumber, out plan))
                Container.Get<IStudyPlanDao>().Save(plans[ou.OuName + year.YearNumber] = plan = new StudyPlan { Ou = ou, StudyYear = year });
            var schoolClass = new SchoolClass { StudyPlan = plan, Language = SchoolClass.Language, ClassType = type, Letter = "Б", Period = year.Period };
            set(schoolClass);
            Container.Get<ISchoolClassDao>().Save(schoolClass);
            return schoolClass;
        }

        private OrderInfo NewOrderInfo(Ou ou, StudyYear year, OrderType type, DateTime date)
        {
            // The order number is the name of the order type.
            return new OrderInfo { Number = type.ToString(), OrderDate = date, OrderType = type, Ou = ou, StudyYear = year };
        }

        /// <summary>
        /// Enrols one pupil from the first day of the class's year. It saves, in this order, an
        /// enter order, the student, the student's link to the order, and the school and class
        /// records, since each of these refers to earlier ones. The person's name is built from sex
        /// and study type.
        /// </summary>
        private Student Pupil(SchoolClass schoolClass, Sex sex, StudyType studyType)
        {
            var ou = schoolClass.StudyPlan.Ou;
            var period = schoolClass.StudyPlan.StudyYear.Period;
            // BeginDate is nullable; .Value throws if the year has no start date.
            var enter = new EnterNewOrder { OrderInfo = NewOrderInfo(ou, schoolClass.StudyPlan.StudyYear, OrderType.EnterOldOrder, period.BeginDate.Value) };
            Container.Get<IOrderDao>().Save(enter);
            var student = new Student { NativeLanguage = SchoolClass.Language, OuId = ou.Id,
                                        Person = new Person(new Fio("Ученик", sex.ToString(), studyType.ToString())) { Sex = sex, BirthDate = new DateTime(1998, 1, 1) } };
            Container.Get<IStudentDao>().Save(student);
            Container.Get<IStudentToOrderDao>().Save(new StudentToOrder { Order = enter, Student = student });
            // First and last class are the same class.
            Container.Get<IStudentInOuDao>().Save(lastInOu = new StudentInOu { OrderIn = enter, Student = student, Ou = ou, Period = period, FirstClass = schoolClass, LastClass = schoolClass });
            // The study type is stored on the class record, not on the student.
            Container.Get<IStudentInClassDao>().Save(lastInClass = new StudentInClass
                { OrderIn = enter, Student = student, SchoolClass = schoolClass, Period = period, ClassType = schoolClass.ClassType, StudyType = studyType });
            return student;
        }
    }
}
