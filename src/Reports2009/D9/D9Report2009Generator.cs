/*
 * Builds the D9 statistical report for a list of schools and a study year. CollectInfo drops
 * schools whose type is not filled. It then runs the fill methods in a fixed order: the first
 * replaces the line lists of Table 1 and Table 1a and the rest append to them. Per-school lines of
 * staff, teachers, classes and boarding groups come from DAO lookups and HQL on the shared
 * session, and are added into category, rural and boarding-school summary lines. FillBlinds sets
 * the scalar counts. Sum merges several area reports line by line, relying on each having the same
 * line layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D9;
using Contracts.DTO.Reports2009.D9.Table1;
using Contracts.DTO.Reports2009.D9.Table1A;
using Contracts.DTO.Reports2009.D9.Table2;
using Contracts.Exceptions;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;

namespace DB.Reports2009.D9
{
    [Serializable]
    public partial class D9Report2009Generator : Report2009Generator
    {
        #region Dependencies

        /// <summary>
        /// Dependencies are assigned from outside through the public setters. The getters are
        /// private, so they are read only inside this generator, and every fill method assumes they
        /// are already set before CollectInfo runs.
        /// </summary>
        public IOuPropertyDao OuPropertyDao { private get; set; }

        public IStudyPlanDao StudyPlanDao { private get; set; }

        public ISchoolClassDao SchoolClassDao { private get; set; }

        public IClassComplectDao ClassComplectDao { private get; set; }

        public ISchoolClassService SchoolClassService { private get; set; }

        public IOrderDao OrderDao { private get; set; }

        public IStudentInOuDao StudentInOuDao { private get; set; }

        public IStudentInClassDao StudentInClassDao { private get; set; }

        #endregion Dependencies

        // вспомогательные ковычки для определения классов
        private static readonly string doctJob = string.Format("{0},{1},{2},{3},{4}",
                                                               (long)Job.Orthoped,
                                                               (long)Job.Okulist,
                                                               (long)Job.PsychologEducation,
                                                               (long)Job.PsychologUsual,
                                                               (long)Job.Surgeon);
        /// <summary>
        /// The doctor and nurse lists hold the numeric Job enum ids joined by commas. GetStavka
        /// pastes them directly into an HQL "in (...)" clause, so each entry must stay a plain
        /// number.
        /// </summary>
        private static readonly string nurseJob = string.Format("{0},{1},{2},{3},{4}",
                                                                (long)Job.SeniorNurse,
                                                                (long)Job.SeniorMidlePersonalNurse,
                                                                (long)Job.MediclSisterOphtalmogist,
                                                                (long)Job.MediclSisterPhysioTheropist,
                                                                (long)Job.MedicalSister);

        // приходящие дети
        private static readonly IList<OuPropertyType> prihods = new List<OuPropertyType>
                                                                    {
                                                                        OuPropertyType.Prihods_Class1,
                                                                        OuPropertyType.Prihods_Class1Rvn,
                                                                        OuPropertyType.Prihods_Class2,
                                                                        OuPropertyType.Prihods_Class2Rvn,
                                                                        OuPropertyType.Prihods_Class3,
                                                                        OuPropertyType.Prihods_Class4,
                                                                        OuPropertyType.Prihods_Class5,
                                                                        OuPropertyType.Prihods_Class6,
                                                                        OuPropertyType.Prihods_Class7,
                                                                        OuPropertyType.Prihods_Class8,
                                                                        OuPropertyType.Prihods_Class9,
                                                                        OuPropertyType.Prihods_Class10,
                                                                        OuPropertyType.Prihods_Class11
                                                                    };

        #region Отчёт

        public D9Report2009Generator()
        {
        }

        public DtoD9Data CollectInfo(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            // не заполнен учебный год - заполнять не будем
            if (year == null)
            {
                // A missing study year is rejected before any work is done, since every DAO lookup
                // below needs result.StudyYear.Id.
                string msg = string.Format("Нет учебного года");
                throw new KiasuoException(msg);
            }

            // The three tables are created with titles and numbers only. Their position in Tables
            // is what the fill methods and Sum index by, with 0 for Table 1 and 1 for Table 1a.
            DtoD9Data result =
                new DtoD9Data
                    {
                        StudyYear = year.ToDto(),
                        Tables =
                            new List<ReportTable>
                                {
                                    new ReportTable("Таблица 1", "1"),
                                    new ReportTable("Таблица 1а", "1а"),
                                    new ReportTable("Таблица 2", "2")
                                }
                    };
            // выбираются только заполненные школы
            List<Ou> ousList = ouList.Where(t => !SchoolType.NotFilled(t)).ToList();

            // When no school passes the filter, none of the fill methods run and no line lists are
            // assigned by this generator. Sum leaves such reports out of the merge.
            if (ousList.Count == 0)
            {
                return result;
            }

            // Must stay first for Table 1: it overwrites Tables[0].Lines, so anything added to
            // that table before this call would be lost.
            FillTable1Part1(result, ousList, date);
            FillTable1RetardedClasses(result, ousList, date);
            FillTable1ForestSchools(result, ousList, date);
            // Must stay first for Table 1a for the same reason: it overwrites Tables[1].Lines, and
            // FillTable1AClasses and FillTable1AForestSchools only append to that list.
            FillTable1APart1(result, ousList, date);
            FillTable1AClasses(result, ousList, date);
            FillTable1AForestSchools(result, ousList, date);
            FillBlinds(result, ousList, date);

            return result;
        }

        /// <summary>
        /// Sets five scalar totals from zero. Pupils in partially-blind correction classes of
        /// schools for the blind are counted, and the reverse for blind classes in schools for the
        /// partially blind. For medical-help schools it counts the schools, their classes and the
        /// pupils in them on the given date.
        /// </summary>
        private void FillBlinds(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            result.partiallyBlindInBlindSchools = 0;
            result.blindInPartiallyBlindSchools = 0;
            result.OuMedicalHelp = 0;
            result.ClassesMedicalHelp = 0;
            result.StudentsMedicalHelp = 0;
            foreach (Ou ou in ous)
            {
                bool isForBlind = SchoolType.IsForBlind(ou);
                bool isForPartiallyBlind = SchoolType.IsForPartiallyBlind(ou);
                // The plan is fetched for every school, but it is only dereferenced inside the two
                // branches below. A school without a study plan for the year has no classes to
                // count there.
                StudyPlan studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                if (studyPlan != null && (isForBlind || isForPartiallyBlind))
                {
                    IList<SchoolClass> classes = SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id);
                    foreach (SchoolClass schoolClass in classes)
                    {
                        if (isForBlind 
                            && schoolClass.CorrectionType == CorrectionClassType.PartBlind)
                        {
                            result.partiallyBlindInBlindSchools += SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                        }
                        if (isForPartiallyBlind 
                            && schoolClass.CorrectionType == CorrectionClassType.Blind)
                        {
                            result.blindInPartiallyBlindSchools += SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                        }
                    }
                }
                // Every medical-help school counts once, even without a study plan. In that case
                // the continue below skips its classes, so a school with no plan adds 1 to
                // OuMedicalHelp and nothing to the class or pupil counts.
                if (ou.Passport != null
                    && ou.Passport.OuClass.IsSocialHelpSchool())
                {
                    result.OuMedicalHelp += 1;
                    if (studyPlan == null) continue;
                    IList<SchoolClass> classes = SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id);

                    // Classes grouped into complects from First to Twelve are counted first and
                    // remembered. The second loop then adds only plan classes not already seen.
                    // Example: a plan of 5 classes, two of them in one complect, gives 2 from the
                    // complect loop plus 3 from the plan loop, 5 classes in all.
                    IList<ClassComplect> complects = ClassComplectDao.Get(studyPlan.Id, ClassType.First, ClassType.Twelve);
                    var classesInComplect = new List<SchoolClass>();
                    foreach (ClassComplect classComplect in complects)
                    {
                        foreach (SchoolClass schoolClass in classComplect.Classes)
                        {
                            classesInComplect.Add(schoolClass);
                            result.StudentsMedicalHelp += SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                            result.ClassesMedicalHelp += 1;
                        }
                    }
                    foreach (SchoolClass schoolClass in classes)
                    {
                        if (!classesInComplect.Contains(schoolClass))
                        {
                            result.ClassesMedicalHelp += 1;
                            result.StudentsMedicalHelp += SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one Table 2 line by summing the value the given cell yields for each school. The
        /// same cell is summed once over all schools and once over the orphan schools only.
        /// </summary>
        private static DtoD9Table2Line CalulateD9Table2Line(
            string name,
            string number,
            IList<Ou> schools,
            IList<Ou> orphanSchools,
            D9Cell cell)
        {
            return new DtoD9Table2Line
                       {
                           Name = name,
                           LineNumber = number,
                           AllOu = schools.Sum(t => cell.GetValue(t)),
                           OrphanOu = orphanSchools.Sum(t => cell.GetValue(t))
                       };
        }

        private void FillTable1ForestSchools(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            DtoD9Table1Line forestLine =
                CreateForestLine("Санаторно-лесные школы", "20");

            DtoD9Table1Line forestLineRvn =
                CreateForestLine("в том числе для детей и подростков с малыми и затухающими формами  туберкулеза", "21");

            DtoD9Table1Line skoolIntCare =
                CreateForestLine("Санаторные школы-интернаты для детей с различными заболеваниями (длительно болеющих)", "22");

            DtoD9Table1Line skoolIntCareSkolioz =
                CreateForestLine("в том числе: \n для детей, больных сколиозом", "23");

            DtoD9Table1Line skoolIntCareUmstv =
                        CreateForestLine("для детей с умственной отсталостью", "24");

            DtoD9Table1Line deviateLine =
                CreateForestLine("Учебно-воспитательные учреждения для детей с девиантным поведением", "25");

            DtoD9Table1Line deviateLineSelska =
                CreateForestLine("их них в сельской местности", "26");
            result.Tables[0].Lines.Add(forestLine);
            result.Tables[0].Lines.Add(forestLineRvn);
            result.Tables[0].Lines.Add(skoolIntCare);
            result.Tables[0].Lines.Add(skoolIntCareSkolioz);
            result.Tables[0].Lines.Add(skoolIntCareUmstv);
            result.Tables[0].Lines.Add(deviateLine);
            result.Tables[0].Lines.Add(deviateLineSelska);

            bool created = false;
            foreach (Ou ou in ous)
            {
                // строки отбираются поочерёдно, и если конкретная школа подходит под 
                // одну и не подходит под другую - оно и правильно
                // равно как условие с !created используется для создания только одной строки
                DtoD9Table1Line ouLine = CalculateTable1ForestLine(result, ou, date);
                if (SchoolType.IsForestSchool(ou)
                    || ou.Passport.OuClass == OuClass.SLSh)
                {
                    if (!created)
                    {
                        created = true;
                        ouLine = CalculateTable1ForestLine(result, ou, date);
                    }
                    forestLine.AddLine(ouLine);
                }
                if (!SchoolType.NotFilled(ou)
                    && ou.Passport.OuClass == OuClass.SochOI)
                {
                    if (!created)
                    {
                        created = true;
                        ouLine = CalculateTable1ForestLine(result, ou, date);
                    }
                    skoolIntCare.AddLine(ouLine);
                    if (ou.Passport.OuSubclass == OuSubclass.Line25)
                    {
                        skoolIntCareSkolioz.AddLine(ouLine);
                    }
                    if (ou.Passport.OuSubclass == OuSubclass.Line26)
                    {
                        skoolIntCareUmstv.AddLine(ouLine);
                    }
                }
                if (SchoolType.IsDeviantSchool(ou))
                {
                    if (!created)
                    {
                        created = true;
                        ouLine = CalculateTable1ForestLine(result, ou, date);
                    }
                    deviateLine.AddLine(ouLine);
                    // Rural means any school whose passport is not marked as city. The same test
                    // decides every rural sub-line in this generator.
                    if (!ou.Passport.IsCity)
                    {
                        deviateLineSelska.AddLine(ouLine);
                    }
                }
            }
        }

        /// <summary>
        /// Forest and sanatorium lines differ from regular category lines only in having
        /// HasInternats cleared.
        /// </summary>
        private static DtoD9Table1Line CreateForestLine(string name, string number)
        {
            return new DtoD9Table1Line(name, number) { HasInternats = false };
        }

        private void FillTable1Part1(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            var classRetarded =
                new DtoD9Table1Line("Школы для умственно отсталых детей", "01");

            var classDeaf =
                new DtoD9Table1Line("Школы для неслышащих детей", "02");

            var classPartialDeaf =
                new DtoD9Table1Line("Школы для слабослышащих и позднооглохших детей", "03");

            var classBlind =
                new DtoD9Table1Line("Школы для незрячих детей", "04");

            var classPartialBlind =
                new DtoD9Table1Line("Школы для слабовидящих и поздноослепших детей", "05");

            var classSpeechDefected =
                new DtoD9Table1Line("Школы для детей с тяжелыми нарушениями речи", "06");

            var classPhysicallyRetarded =
                new DtoD9Table1Line("Школы для детей с нарушениями опорно-двигательного аппарата", "07");

            var classMentallyRetarded =
                new DtoD9Table1Line("Школы для детей с задержкой психического развития", "08");

            // The home-teaching line clears the internat, group and class-count flags that the
            // other category lines leave as default.
            var classHomeTeaching =
                new DtoD9Table1Line("Школы индивидуального обучения на дому для детей-инвалидов", "09")
                    {
                        HasInternats = false,
                        HasGroups = false,
                        HasNumber11Classes = false
                    };

            // Line 10 only takes schools that matched at least one category line 01–09. created
            // holds the result of the last such AddLine, so if that last AddLine returns false,
            // the school is left out of lines 10–13 even when an earlier category matched.
            var summ01_09 =
                new DtoD9Table1Line("Итого(сумма строк 01-09)", "10");

            var summSelska =
                new DtoD9Table1Line("из них в сельской местности", "11");

            var summ01_09Internat =
                new DtoD9Table1Line("Из общего числа (строка 10) школ-интернатов", "12")
                    {
                        HasInternats = false,
                        HasSchoolNumber = true,
                        HasGroups = true
                    };

            var summ01_09InternatSelska =
                new DtoD9Table1Line("из них: в сельской местности", "13")
                    {
                        HasInternats = false,
                        HasSchoolNumber = false,
                        HasGroups = false
                    };

            // Line 14 shows school and group counts but no boarding-school count. It receives
            // orphan schools whether or not they fit lines 01–09, and alone puts none in line 10.
            var summ01_09InternatOrphan =
                new DtoD9Table1Line("школ интернатов для детей-сирот", "14")
                    {
                        HasInternats = false,
                        HasSchoolNumber = true,
                        HasGroups = true
                    };
            result.Tables[0].Lines =
                new List<ReportLine>
                    {
                        classRetarded,
                        classDeaf,
                        classPartialDeaf,
                        classBlind,
                        classPartialBlind,
                        classSpeechDefected,
                        classPhysicallyRetarded,
                        classMentallyRetarded,
                        classHomeTeaching,
                        summ01_09,
                        summSelska,
                        summ01_09Internat,
                        summ01_09InternatSelska,
                        summ01_09InternatOrphan
                    };

            foreach (Ou ou in ous)
            {
                bool created = false;
                // The school's line is computed before any category test, so schools that fit no
                // category still cost the staff and class queries.
                DtoD9Table1Line ouLine = CalculateTable1Part1Line(result, ou, date);
                if (SchoolType.IsForMentallyRetarded(ou))
                {
                    created = classRetarded.AddLine(ouLine);
                }
                if (SchoolType.IsForDeaf(ou))
                {
                    created = classDeaf.AddLine(ouLine);
                }
                if (SchoolType.IsForPartiallyDeaf(ou))
                {
                    created = classPartialDeaf.AddLine(ouLine);
                }
                if (SchoolType.IsForBlind(ou))
                {
                    created = classBlind.AddLine(ouLine);
                }
                if (SchoolType.IsForPartiallyBlind(ou))
                {
                    created = classPartialBlind.AddLine(ouLine);
                }
                if (SchoolType.IsForSpeechDefected(ou))
                {
                    created = classSpeechDefected.AddLine(ouLine);
                }
                if (SchoolType.IsForNotWalking(ou))
                {
                    created = classPhysicallyRetarded.AddLine(ouLine);
                }
                if (SchoolType.IsForPsychoRetarded(ou))
                {
                    created = classMentallyRetarded.AddLine(ouLine);
                }
                if (SchoolType.IsForHomeTeaching(ou))
                {
                    created = classHomeTeaching.AddLine(ouLine);
                }
                if (SchoolType.IsForOrphan(ou))
                {
                    summ01_09InternatOrphan.AddLine(ouLine);
                }
                // For an RVN school the category is taken from the correction type of the first
                // class in its plan. A school without a plan for the year, or whose first class
                // has no correction type, and correction types outside the listed cases leave
                // created unchanged.
                if (ou.Passport != null
                    && ou.Passport.OuClass == OuClass.RVN)
                {
                    StudyPlan studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                    IList<SchoolClass> classes = studyPlan != null ? SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id) : new List<SchoolClass>();
                    if (classes.Count() > 0 && classes[0].CorrectionType.HasValue)
                    {
                        switch (classes[0].CorrectionType.Value)
                        {
                            case CorrectionClassType.Deaf:
                                created = classDeaf.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PartDeaf:
                                created = classPartialDeaf.AddLine(ouLine);
                                break;
                            case CorrectionClassType.Blind:
                                created = classBlind.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PartBlind:
                                created = classPartialBlind.AddLine(ouLine);
                                break;
                            case CorrectionClassType.SpeechRelated:
                                created = classSpeechDefected.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PhysicallyRetarded:
                                created = classPhysicallyRetarded.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PshycoReterded:
                                created = classMentallyRetarded.AddLine(ouLine);
                                break;
                            case CorrectionClassType.MentallyRetarded:
                                created = classRetarded.AddLine(ouLine);
                                break;
                        }
                    }
                }
                if (created)
                {
                    summ01_09.AddLine(ouLine);
                    if (!ou.Passport.IsCity)
                    {
                        summSelska.AddLine(ouLine);
                    }
                    if (SchoolType.IsInternat(ou))
                    {
                        summ01_09Internat.AddLine(ouLine);
                        if (!ou.Passport.IsCity)
                        {
                            summ01_09InternatSelska.AddLine(ouLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes one school's Table 1 figures into a line with the default column flags.
        /// </summary>
        public DtoD9Table1Line CalculateTable1Part1Line(DtoD9Data result, Ou ou, DateTime date)
        {
            var line = new DtoD9Table1Line();
            return CalculateTable1Line(result, ou, line, date);
        }

        /// <summary>
        /// Same figures as CalculateTable1Part1Line, but on a line built like the forest lines,
        /// with HasInternats cleared.
        /// </summary>
        private DtoD9Table1Line CalculateTable1ForestLine(DtoD9Data result, Ou ou, DateTime date)
        {
            DtoD9Table1Line line = CreateForestLine(String.Empty, String.Empty);
            return CalculateTable1Line(result, ou, line, date);
        }

        /// <summary>
        /// Fills the given line with one school's figures. It sets schoolNumber to 1, so adding
        /// lines yields a school count. Teachers come from the correction-class lessons. Doctors
        /// and nurses are counted from posts active on the date. The class count comes from the
        /// plan's Zero to Eleven range. For a boarding or orphan school, internats becomes 1 and
        /// groups takes the stored boarding-capacity property. Example: a boarding school whose
        /// property holds 4 gives internats 1 and groups 4.
        /// </summary>
        public DtoD9Table1Line CalculateTable1Line(DtoD9Data result, Ou ou, DtoD9Table1Line line, DateTime date)
        {
            line.schoolNumber = 1;

            IList<SchoolClass> schoolClasses = SchoolClassDao.Get(ou.Id, result.StudyYear.Id);
            var countedTeachers = new List<long>();
            // A new list per school means the same teacher is counted at most once within one
            // school, but again in every other school they teach in.
            line.teachers += GetD9TeachersCount(schoolClasses, date, countedTeachers);

            IList<Stavka> doctors = GetStavka(ou, doctJob, date);
            IncreaseStaff(doctors, ref line.doctorsInStaff, ref line.totalDoctors);

            IList<Stavka> nurses = GetStavka(ou, nurseJob, date);
            IncreaseStaff(nurses, ref line.nursesInStaff, ref line.totalNurses);

            StudyPlan plan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
            // Without a study plan for the year, number11Classes keeps its initial value.
            if (plan != null)
            {
                // регулярные комплекты и классы
                line.number11Classes =
                    SchoolClassService.GetClassesAndComplectsCountByRange(
                        plan.Id, ClassType.Zero, ClassType.Eleven);
            }
            if (SchoolType.IsInternat(ou)
                || SchoolType.IsForOrphan(ou))
            {
                line.internats += 1;
                OuProperty property = OuPropertyDao.GetForOuPropertyType(
                    ou.Id, OuPropertyType.OsnashennostInternats, result.StudyYear.Id);
                if (property != null)
                {
                    line.groups += property.GetDataAsInt();
                }
            }
            return line;
        }

        // подсчёт строки 15 колонка 12
        private long GetD9TeachersCount(IList<SchoolClass> classes, DateTime date, List<long> countedTeachers)
        {
            int result = 0;
            foreach (SchoolClass schoolClass in classes)
            {
                ICollection<Lesson> lessons = GetLessonsForClass(schoolClass, date);
                foreach (Lesson lesson in lessons)
                {
                    if (lesson.Teacher == null)
                    {
                        continue;
                    }

                    // если класс коррекционный и учитель на цикле/индивидуальной работе и он ещё
                    // не посчитан - посчитать
                    if (schoolClass.CorrectionType.HasValue
                        && IsLessonOrIndividual(lesson, schoolClass)
                        && !countedTeachers.Contains(lesson.Teacher.Id))
                    {
                        countedTeachers.Add(lesson.Teacher.Id);
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only the lesson type is checked; the class argument does not affect the result.
        /// </summary>
        protected static bool IsLessonOrIndividual(Lesson lesson, SchoolClass Class)
        {
            return lesson.LessonType == LessonType.Lesson
                   || lesson.LessonType == LessonType.Individual;
        }

        /// <summary>
        /// Returns the distinct posts of the school's workers whose job id is in the given
        /// comma-separated list and whose period contains the date. The list is formatted into the
        /// HQL text, while the school id and the date are bound as parameters.
        /// </summary>
        private IList<Stavka> GetStavka(Ou ou, string jobList, DateTime date)
        {
            string hql = string.Format(
                @"select distinct s from
Worker w, Stavka s where w.Ou.Id = :ouId and s.Worker = w and s.Job.Id in ({0}) and
:date between s.Period.BeginDate and s.Period.EndDate", jobList);
            return session
                .CreateQuery(hql)
                .SetParameter("ouId", ou.Id)
                .SetParameter("date", date)
                .List<Stavka>();
        }

        /*
         * не делать проверку попавших в таблицу сотрудников - при
         * агрегировании будет проверяться
         */

        private static void IncreaseStaff(IList<Stavka> stavka, ref long inStaff, ref long total)
        {
            var doctors = new List<long>();
            var doctorsPart = new List<long>();
            foreach (Stavka dTasf in stavka)
            {
                if (dTasf.JobType == JobType.Part
                    && !doctors.Contains(dTasf.Worker.Id)
                    && !doctorsPart.Contains(dTasf.Worker.Id))
                {
                    doctorsPart.Add(dTasf.Worker.Id);
                }
                if (dTasf.JobType == JobType.Usual)
                {
                    if (doctorsPart.Contains(dTasf.Worker.Id))
                    {
                        doctorsPart.Remove(dTasf.Worker.Id);
                    }
                    if (!doctors.Contains(dTasf.Worker.Id))
                    {
                        doctors.Add(dTasf.Worker.Id);
                    }
                }
            }
            inStaff += doctors.Count;
            // total adds the already increased inStaff, so on a fresh line total equals full-time
            // plus part-time workers.
            total += doctorsPart.Count + inStaff;
        }

        private void FillTable1RetardedClasses(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            var retardedClass =
                CreateTable1ClassLine(
                    "Специальные (коррекционные) классы для детей с отклонениями в развитии, " +
                    "организованные при дневных обще-образовательных учреждениях (школах и школах-интернатах)", "15");

            var retardedInSelska =
                CreateTable1ClassLine("из них в сельской местности", "16");

            var retardedPart01 =
                CreateTable1ClassLine("(из стр. 15) классы для умственно отсталых детей", "17");

            var retardedpart02 =
                CreateTable1ClassLine("(из стр. 15) классы для детей c задержкой психического развития", "18");

            var retardedPart03 =
                CreateTable1ClassLine("(из стр. 15) классы для детей c недостатками физического развития", "19");
            result.Tables[0].Lines.Add(retardedClass);
            result.Tables[0].Lines.Add(retardedInSelska);
            result.Tables[0].Lines.Add(retardedPart01);
            result.Tables[0].Lines.Add(retardedpart02);
            result.Tables[0].Lines.Add(retardedPart03);
            
            foreach (Ou ou in ous)
            {
                // Created once per school and passed to every class of it, so a teacher working in
                // several correction classes of one school is counted once.
                var countedTeachers = new List<long>();
                if (!ou.IsCorrectionSchool 
                    && !ou.IsPsychoPedMedSocialSchool)
                {
                    var complects = new List<ClassComplect>();
                    StudyPlan studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                    if (studyPlan != null)
                    {
                        IList<ClassComplect> studyPlanComplects = ClassComplectDao.Get(
                            studyPlan.Id, ClassType.Zero, ClassType.Twelve);
                        // The three true and one false flags select which bad-health classes are
                        // returned. Only the year's plan complects from Zero to Twelve are used to
                        // group them below.
                        IList<SchoolClass> schoolClasses = SchoolClassDao
                            .GetClassesWithBadHealth(ou.Id, true, true, true, false, result.StudyYear.Id);
                        foreach (SchoolClass Class in schoolClasses)
                        {
                            // количество комплектов
                            // по умолчанию считаем, что в выбранный класс - комплект ещё не заносился
                            bool isNewComplect = true;
                            // Classes merged into one complect count as a single unit. Example:
                            // classes 5a and 5b in the same complect give 1 for the first and 0
                            // for the second, while a class in no complect always counts 1.
                            IList<ClassComplect> cs2 = studyPlanComplects;
                            ClassComplect proho =
                                cs2.FirstOrDefault(t => t.Classes.Contains(Class));
                            if (proho != null)
                            {
                                if (complects.Contains(proho))
                                {
                                    isNewComplect = false;
                                }
                                else
                                {
                                    complects.Add(proho);
                                }
                            }

                            bool created = false;
                            DtoD9Table1Line ouLine
                                = CreateTable1ClassLine(String.Empty, String.Empty);
                            ouLine.teachers = GetD9TeachersCount(
                                new List<SchoolClass> {Class}, date, countedTeachers);
                            ouLine.number11Classes = isNewComplect ? 1 : 0;
                            if (Class.CorrectionType.HasValue
                                && Class.CorrectionType.Value.IsPhysicallyRetarded())
                            {
                                created = retardedPart03.AddLine(ouLine);
                            }
                            if (Class.CorrectionType.HasValue
                                && Class.CorrectionType.Value.IsPshycoRetarded())
                            {
                                created = retardedpart02.AddLine(ouLine);
                            }
                            if (Class.CorrectionType.HasValue
                                && Class.CorrectionType.Value.IsMentallyRetarded())
                            {
                                created = retardedPart01.AddLine(ouLine);
                            }
                            if (created)
                            {
                                retardedClass.AddLine(ouLine);
                                if (!ou.Passport.IsCity)
                                {
                                    retardedInSelska.AddLine(ouLine);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Class lines clear every school-level flag (doctors, nurses, groups, internats, school
        /// number), so only teacher and class columns stay switched on.
        /// </summary>
        private static DtoD9Table1Line CreateTable1ClassLine(string name, string number)
        {
            return new DtoD9Table1Line(name, number)
                       {
                           HasDoctorsInStaff = false,
                           HasGroups = false,
                           HasInternats = false,
                           HasNursesInStaff = false,
                           HasTotalNurses = false,
                           HasTotalDoctors = false,
                           HasSchoolNumber = false
                       };
        }


        private void FillTable1APart1(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            var reportLine =
                new DtoD9Table1ALine("Школы для умственно отсталых детей", "27");

            var deafLine =
                new DtoD9Table1ALine("Школы для неслышащих детей", "28");

            var partDeafLine =
                new DtoD9Table1ALine("Школы для слабослышащих и позднооглохших детей", "29");

            var blindLine =
                new DtoD9Table1ALine("Школы для незрячих детей *)", "30");

            var partBlindLine =
                new DtoD9Table1ALine("Школы для слабовидящих и поздноослепших детей **)", "31");

            var speechLine =
                new DtoD9Table1ALine("Школы для детей с тяжелыми нарушениями речи", "32");

            var noWalkingLine =
                new DtoD9Table1ALine("Школы для детей c нарушениями опорно-двигательного аппарата", "33");

            var mentallyLine =
                new DtoD9Table1ALine("Школы для детей c задержкой психического развития", "34");

            // The home-teaching line switches off the invalid, day-pupil, orphan and
            // boarding-pupil columns.
            var homeLine =
                new DtoD9Table1ALine("Школы индивидуального обучения на дому для детей-инвалидов", "35")
                    {
                        InvalidsNeeded = false,
                        PrihodStudyingNeeded = false,
                        OrphansNeeded = false,
                        StudyingInInternatNeeded = false
                    };

            var summLine =
                new DtoD9Table1ALine("Итого(сумма строк 27,29-36)", "36");

            var summSelska =
                new DtoD9Table1ALine("из них в сельской местности", "37");


            var summInternat =
                new DtoD9Table1ALine("в том числе школы-интернаты для детей-сирот", "38")
                    {
                        MentallyRetardedNeeded = false
                    };

            var summInternatBrd =
                new DtoD9Table1ALine("Из общего числа обучающихся (строка 37) воспитанников школ-интернатов (без приходящих)", "39")
                    {
                        OrphansNeeded = false,
                        InvalidsNeeded = false,
                        PrihodStudyingNeeded = false,
                        StudyingInInternatNeeded = false,
                        TotalGraduatedNeeded = false
                    };

            result.Tables[1].Lines =
                new List<ReportLine>
                    {
                        reportLine,
                        deafLine,
                        partDeafLine,
                        blindLine,
                        partBlindLine,
                        speechLine,
                        noWalkingLine,
                        mentallyLine,
                        homeLine,
                        summLine,
                        summSelska,
                        summInternat,
                        summInternatBrd
                    };
            foreach (Ou ou in ous)
            {
                DtoD9Table1ALine ouLine = null;
                bool created = false;
                if (SchoolType.IsForMentallyRetarded(ou))
                {
                    ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    created = true;
                    reportLine.AddLine(ouLine);
                    if (SchoolType.IsForOrphan(ou))
                    {
                        summInternat.AddLine(ouLine);
                    }
                }
                if (SchoolType.IsForDeaf(ou))
                {
                    // левый вариант для создания только одной строки
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }

                    created = true;
                    deafLine.AddLine(ouLine);
                }
                if (SchoolType.IsForPartiallyDeaf(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    partDeafLine.AddLine(ouLine);
                }
                if (SchoolType.IsForBlind(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    blindLine.AddLine(ouLine);
                }
                if (SchoolType.IsForPartiallyBlind(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    partBlindLine.AddLine(ouLine);
                }
                if (SchoolType.IsForSpeechDefected(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    speechLine.AddLine(ouLine);
                }
                if (SchoolType.IsForNotWalking(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    noWalkingLine.AddLine(ouLine);
                }
                if (SchoolType.IsForPsychoRetarded(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    mentallyLine.AddLine(ouLine);
                }
                if (SchoolType.IsForHomeTeaching(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    created = true;
                    homeLine.AddLine(ouLine);
                }
                if (ou.Passport != null
                    && ou.Passport.OuClass == OuClass.RVN)
                {
                    // RVN schools always get a freshly computed line. As in Table 1, the category
                    // comes from the first class's correction type; without a plan or that type
                    // the school is in no category.
                    ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    StudyPlan studyPlan = StudyPlanDao.Get(ou.Id, result.StudyYear.Id);
                    IList<SchoolClass> classes = studyPlan != null ? SchoolClassDao.GetClassesByStudyPlan(studyPlan.Id) : new List<SchoolClass>();
                    if (classes.Count() > 0 && classes[0].CorrectionType.HasValue)
                    {
                        switch (classes[0].CorrectionType.Value)
                        {
                            case CorrectionClassType.Deaf:
                                created = deafLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PartDeaf:
                                created = partDeafLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.Blind:
                                created = blindLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PartBlind:
                                created = partBlindLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.SpeechRelated:
                                created = speechLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PhysicallyRetarded:
                                created = noWalkingLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.PshycoReterded:
                                created = mentallyLine.AddLine(ouLine);
                                break;
                            case CorrectionClassType.MentallyRetarded:
                                created = reportLine.AddLine(ouLine);
                                break;
                        }
                    }
                }

                if (created)
                {
                    summLine.AddLine(ouLine);
                    if (!ou.Passport.IsCity)
                    {
                        summSelska.AddLine(ouLine);
                    }
                    if (SchoolType.IsInternat(ou))
                    {
                        summInternatBrd.AddLine(ouLine);
                        // приходящие дети не учитываются среди воспитанников
                        IList<int> prihodArray = GetPrihodArray(ou.Id, result.StudyYear.Id);
                        summInternatBrd.prihodStudying = 0;
                        summInternatBrd.studyingInInternat = 0;
                        // Index i of Class matches index i of the day-pupil array, whose 13
                        // entries follow the order of the prihods list. Example: if a school's
                        // line adds 20 to Class[0] and its first day-pupil property is 5, Class[0]
                        // rises by 15 net, and studyingInInternat is recounted over all 13
                        // entries.
                        for (int i = 0; i < 13; i++)
                        {
                            summInternatBrd.Class[i] -= prihodArray[i];
                            summInternatBrd.studyingInInternat += summInternatBrd.Class[i];
                        }
                        // The day pupils of a school for mentally retarded children are also
                        // subtracted from the mentally retarded count.
                        if (SchoolType.IsForMentallyRetarded(ou))
                            summInternatBrd.mentallyRetarded -= prihodArray.Sum();
                    }
                }
            }
        }


        /// <summary>
        /// Returns the students whose class record of the given grade type is linked to a class,
        /// belongs to an enrolment order of the school, and has a period containing the date.
        /// </summary>
        private IList<Student> GetStudentsForClass(ClassType classType, DateTime date, Ou ou)
        {
            string sql =
                @"select sic.Student
from StudentInClass sic
where sic.ClassType=:cType
and sic.SchoolClass !=null
and sic.OrderIn.OrderInfo.Ou.Id=:ouId
and :date between sic.Period.BeginDate and sic.Period.EndDate";
            return session
                .CreateQuery(sql)
                .SetParameter("cType", classType)
                .SetParameter("date", date)
                .SetParameter("ouId", ou.Id)
                .List<Student>();
        }


        /// <summary>
        /// Decides from the student's last class whether it was a correction class. LastClass is
        /// used when set; otherwise the newest class record from StudentInClassDao is used. With a
        /// null filter any correction type yields true. Without a class or a correction type the
        /// answer is false.
        /// </summary>
        private bool FromCorrectionClass(StudentInOu sto, Predicate<CorrectionClassType> filter)
        {
            if (sto.LastClass != null)
            {
                if (sto.LastClass.CorrectionType != null)
                {
                    if (filter != null)
                    {
                        return filter(sto.LastClass.CorrectionType.Value);
                    }
                    return true;
                }
            }
            else
            {
                StudentInClass studentInClass = StudentInClassDao
                    .GetStudentForLastDate(sto.Student.Id);
                if (studentInClass != null
                    && studentInClass.SchoolClass != null)
                {
                    if (studentInClass.SchoolClass.CorrectionType != null)
                    {
                        if (filter != null)
                        {
                            return filter(studentInClass.SchoolClass.CorrectionType.Value);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns one number per entry of prihods, in that list's order, reading the school's
        /// property for the year. A missing property gives 0, so the list always has 13 entries.
        /// </summary>
        public IList<int> GetPrihodArray(long ouId, long studyYearId)
        {
            return prihods.Select(
                t =>
                    {
                        OuProperty property = OuPropertyDao
                            .GetForOuPropertyType(ouId, t, studyYearId);
                        return property == null ? 0 : property.GetDataAsInt();
                    }).ToList();
        }

        private void FillTable1AClasses(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            var part01 =
                new DtoD9Table1ALine(
                    "Специальные (коррекционные) классы для детей с отклонениями в развитии, организованные при дневных обще-образовательных учреждениях (школах и школах-интернатах)","40");

            var selskaPart =
                new DtoD9Table1ALine("из них в сельской местности", "41");

            var part02 =
                new DtoD9Table1ALine("(из строки 40) классы для умственно-отсталых детей", "42");

            var part03 =
                new DtoD9Table1ALine("(из строки 40) классы для детей c задержкой психического развития", "43");

            var part04 =
                new DtoD9Table1ALine("(из строки 40) классы для детей с недостатками физического развития", "44");
            
            result.Tables[1].Lines.Add(part01);
            result.Tables[1].Lines.Add(selskaPart);
            result.Tables[1].Lines.Add(part02);
            result.Tables[1].Lines.Add(part03);
            result.Tables[1].Lines.Add(part04);

            foreach (Ou ou in ous)
            {
                if (!ou.IsCorrectionSchool
                    && !ou.IsPsychoPedMedSocialSchool
                    && HasCorrectionClasses(ou, result.StudyYear.Id))
                {
                    FillClasses(
                        ou, false, true, false, part01, selskaPart, part02, result, date);
                    FillClasses(
                        ou, false, false, true, part01, selskaPart, part03, result, date);
                    FillClasses(
                        ou, true, false, false, part01, selskaPart, part04, result, date);
                }
            }
        }

        /// <summary>
        /// Проверка на наличие в школе классов учебного плана со своим типом коррекции
        /// </summary>
        /// <param name="ou"> Образовательное учреждение </param>
        /// <param name="yearId"> Id учебного года </param>
        /// <returns>true, если есть классы с типом коорекции</returns>
        private bool HasCorrectionClasses(Ou ou, long yearId)
        {
            // Counts the classes of the school's plans for the given year that have a correction
            // type. Convert.ToInt32 turns the count returned by the query into an int.
            object count = session.CreateQuery(
                    @"select count(cl.Id) 
                 from SchoolClass cl, StudyPlan p
                 where p.StudyYear.Id=:yearId and p.Ou = :school and cl.StudyPlan=p 
                 and cl.CorrectionType is not null")
                .SetParameter("yearId", yearId)
                .SetParameter("school", ou)
                .UniqueResult();
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Forest lines of Table 1a switch off the mentally retarded, orphan, day-pupil and
        /// boarding-pupil columns.
        /// </summary>
        private static DtoD9Table1ALine CreateTable1AForestSchoolLine(string name, string number)
        {
            return new DtoD9Table1ALine(name, number)
                       {
                           MentallyRetardedNeeded = false,
                           OrphansNeeded = false,
                           PrihodStudyingNeeded = false,
                           StudyingInInternatNeeded = false
                       };
        }

        private void FillTable1AForestSchools(DtoD9Data result, IList<Ou> ous, DateTime date)
        {
            DtoD9Table1ALine forestLine =
                CreateTable1AForestSchoolLine("Санаторно-лесные школы", "45");

            DtoD9Table1ALine forestLineRvn =
                CreateTable1AForestSchoolLine("в том числе для детей и подростков с малыми и затухающими формами туберкулеза", "46");

            DtoD9Table1ALine skoolIntCare =
                CreateTable1AForestSchoolLine("Cанаторные школы-интернаты для детей различными заболеваниями (длительно болеющих)", "47");

            DtoD9Table1ALine skoolIntCareSkolioz =
                CreateTable1AForestSchoolLine("в том числе : \n для детей, больных сколиозом", "48");

            DtoD9Table1ALine skoolIntCareUmstv =
                CreateTable1AForestSchoolLine("для детей с умственной отсталостью", "49");

            DtoD9Table1ALine deviateLine =
                CreateTable1AForestSchoolLine("Учебно-воспитательные учреждения для детей с девиантным поведением", "50");

            DtoD9Table1ALine deviateSelskaLine =
                CreateTable1AForestSchoolLine("в том числе в сельской местности", "51");
            result.Tables[1].Lines.Add(forestLine);
            result.Tables[1].Lines.Add(forestLineRvn);
            result.Tables[1].Lines.Add(skoolIntCare);
            result.Tables[1].Lines.Add(skoolIntCareSkolioz);
            result.Tables[1].Lines.Add(skoolIntCareUmstv);
            result.Tables[1].Lines.Add(deviateLine);
            result.Tables[1].Lines.Add(deviateSelskaLine);

            foreach (Ou ou in ous)
            {
                DtoD9Table1ALine ouLine = null;
                bool created = false;
                if (SchoolType.IsForestSchool(ou)
                    || ou.Passport.OuClass == OuClass.SLSh)
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                        created = true;
                    }
                    forestLine.AddLine(ouLine);
                }
                if (!SchoolType.NotFilled(ou)
                    && ou.Passport.OuClass == OuClass.SochOI)
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                        created = true;
                    }
                    skoolIntCare.AddLine(ouLine);
                    if (ou.Passport.OuSubclass == OuSubclass.Line25)
                    {
                        skoolIntCareSkolioz.AddLine(ouLine);
                    }
                    if (ou.Passport.OuSubclass == OuSubclass.Line26)
                    {
                        skoolIntCareUmstv.AddLine(ouLine);
                    }
                }
                if (SchoolType.IsDeviantSchool(ou))
                {
                    if (!created)
                    {
                        ouLine = CalculateTable1ASchoolLine(result, ou, date);
                    }
                    deviateLine.AddLine(ouLine);
                    if (!ou.Passport.IsCity)
                    {
                        deviateSelskaLine.AddLine(ouLine);
                    }
                }
            }
        }

        #endregion Отчёт

        /// <summary>
        /// The report entry point calls CollectInfo and returns its data unchanged.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            DtoD9Data result = CollectInfo(ouList, year, date);
            return result;
        }


        /// <summary>
        /// Counts students in the class on the report date whose deviation record has an invalidity
        /// set. Convert.ToInt32 turns the count returned by the query into an int.
        /// </summary>
        public int GetInvalidsCount(SchoolClass schClass, DateTime reportDate)
        {
            object obj = session.CreateQuery(
                @"select count(st.Id)
                from Student st, StudentInClass stc  
                where stc.SchoolClass=:cl and :now 
                between stc.Period.BeginDate and stc.Period.EndDate 
                and stc.Student = st 
                and (st.Deviation is not null and st.Deviation.Invalid is not null)
                ")
                .SetParameter("now", reportDate)
                .SetParameter("cl", schClass)
                .UniqueResult();
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// Returns the lessons of all groups of the class whose plan's study-year period contains
        /// the date. The path to that period runs through the lesson's subject hours and its plan.
        /// </summary>
        public IList<Lesson> GetLessonsForClass(SchoolClass schoolClass, DateTime date)
        {
            string hql =
                @"select lig.Lesson
                from LessonsInGroup lig
                where lig.Group.SchoolClass=:cl 
                and :date between lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.BeginDate and lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Period.EndDate";

            return session.CreateQuery(hql)
                .SetParameter("cl", schoolClass)
                .SetParameter("date", date)
                .List<Lesson>();
        }

        /// <summary>
        /// Merges area reports into one. The blind counts are summed over all reports that have
        /// lines. The medical-help counts start from the first report and add each later one, which
        /// gives the same totals. Table lines are merged pairwise by index, so line i of every
        /// report must be the same line number; CollectInfo keeps this by always building the same
        /// lines in the same order.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is DtoD9Data);

            // A report of an area without eligible schools has no tables and adds nothing.
            IList<DtoD9Data> result = reports.Cast<DtoD9Data>().Where(t => t.Table1.Lines != null).ToList();
            if (result.Count == 0) return reports[0];
            DtoD9Data first = result.First();
            // Tables is a new list holding the first report's table objects, so the lines merged
            // below are those objects themselves.
            var result0 = new DtoD9Data
                          {
                              blindInPartiallyBlindSchools =
                                  result.Sum(t => t.blindInPartiallyBlindSchools),
                              partiallyBlindInBlindSchools =
                                  result.Sum(t => t.partiallyBlindInBlindSchools),
                              OuMedicalHelp = first.OuMedicalHelp,
                              ClassesMedicalHelp = first.ClassesMedicalHelp,
                              StudentsMedicalHelp = first.StudentsMedicalHelp,
                              StudyYear = first.StudyYear,
                              ReporterName = first.ReporterName,
                              Tables = 
                                new List<ReportTable>(first.Tables)
                          };
            foreach (DtoD9Data dtoD9Data in result.Skip(1))
            {
                for (int i = 0; i < dtoD9Data.Table1.Lines.Count; i++)
                {
                    var t = (DtoD9Table1Line) result0.Table1.Lines[i];
                    var tt = (DtoD9Table1Line)dtoD9Data.Table1.Lines[i];
                    t.AddLine(tt);
                }
                for (int i = 0; i < dtoD9Data.Table1A.Lines.Count; i++)
                {
                    var t = (DtoD9Table1ALine)result0.Table1A.Lines[i];
                    var tt = (DtoD9Table1ALine)dtoD9Data.Table1A.Lines[i];
                    t.AddLine(tt);
                }
                result0.OuMedicalHelp += dtoD9Data.OuMedicalHelp;
                result0.ClassesMedicalHelp += dtoD9Data.ClassesMedicalHelp;
                result0.StudentsMedicalHelp += dtoD9Data.StudentsMedicalHelp;
            }
            return result0;
        }
    }
}
