/*
 * Produces the data behind a statistical school report for one Ou and one study year, returned as
 * an OSH1ReportSerializableData. DoGenerate loads the property-type and folder dictionaries, then
 * Calculate stores the Ou, the year, the previous year and the Ou's normal-form classes in fields
 * that most helpers read. Calculate then calls the Fill methods in a fixed order, each writing its
 * own section of the shared data object. Nearly every figure comes from an HQL query on the
 * session, taken at the ondate moment derived from the year. Bad or missing input is mostly
 * recorded in data.Errors and the run goes on; an unknown class type in the language table throws
 * KiasuoException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.OSH1;
using Contracts.Exceptions;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Dao.Objects;
using DB.Objects;
using NHibernate;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DtoOuProperty = Contracts.DTO.Reports.OSH1.Osh1DtoOuProperty;

namespace DB.Reports.OSH1
{
    /// <summary>
    /// Справка ОШ-1
    /// </summary>
    public partial class OSH1ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Job identifiers kept as a ready comma-separated list, because IncreaseWorkers splices
        /// this text straight into an HQL "in (...)" clause; anything put here must stay a list of
        /// integer literals. Built once when the type is first used.
        /// </summary>
        private static readonly string doctJob = String.Format("{0},{1},{2},{3},{4}", 92, 94, 95, 127, 47);

        /// <summary>
        /// Second job list with the same format rule, passed by FillT6 to IncreaseWorkers for the
        /// Num0505 row, while doctJob serves the Num0504 row.
        /// </summary>
        private static readonly string nurseJob = String.Format("{0},{1},{2},{3},{4}", 89, 90, 105, 106, 49);

        /// <summary>
        /// Per-run state: Calculate overwrites these fields at its start, and most helpers below
        /// read them instead of taking parameters, so those helpers give no meaningful result
        /// before Calculate has set them. lastYear stays null when no earlier study year exists.
        /// </summary>
        private StudyYear lastYear;
        private StudyYear thisYear;
        /// <summary>
        /// Holds only classes whose EducationFormType is Normal, correction classes included;
        /// FillT3, FillT4 and FillT7 iterate this same list instead of querying again.
        /// </summary>
        private IList allClasses;
        /// <summary>
        /// The result under construction; Errors reads through it, so it must be created before
        /// anything records an error.
        /// </summary>
        private OSH1ReportSerializableData data;
        private Ou ou;

        /// <summary>
        /// Looked up by OuPropertyType and OuPropertyFolder for display text and data types;
        /// DoGenerate fills both before Calculate, and ToDto, FillT6, FillOuCharsT13, MakeT14Chars
        /// and GetOsh1CharsInFolder depend on that.
        /// </summary>
        private EnumDict<OuPropertyType, OuPropertyTypeEx> properties;
        private EnumDict<OuPropertyFolder, OuPropertyFolderEx> folders;

        /// <summary>
        /// Set from outside; the private getters mean only this class reads them. StudyPlanService
        /// serves FillT4, DictionaryService serves DoGenerate, and OuPropertyDao serves the
        /// property lookups.
        /// </summary>
        public IStudyPlanService StudyPlanService { private get; set; }
        public IDictionaryService DictionaryService { private get; set; }
        public IOuPropertyDao OuPropertyDao { private get; set; }
        /// <summary>
        /// Shortcut to the error list of the current result; usable only after Calculate has
        /// created data.
        /// </summary>
        private ReportErrors Errors { get { return data.Errors; } }

        /// <summary>
        /// Order matters: data, ou, thisYear, lastYear and allClasses are set before any Fill call,
        /// because the Fill methods read these fields and ondate is computed from thisYear. Each
        /// Fill method either returns its section or assigns it to data itself, so sections do not
        /// read one another; they share only the error list. FillCharacteristics runs first, so its
        /// missing-property errors come before data errors raised by the tables.
        /// </summary>
        private OSH1ReportSerializableData Calculate(Ou o, StudyYear year)
        {
            data = new OSH1ReportSerializableData();
            ou = o;
            thisYear = year;
            // FindPreviousYear returns null when there is no year with YearNumber - 1. Then
            // LastYear stays null and the leavers table (which reads lastYear.Period) counts no
            // one.
            lastYear = FindPreviousYear(year);
            // Only the Normal education form is kept here; GetClassesByStudyYear itself returns
            // every class of the Ou's plans for the year.
            allClasses = GetClassesByStudyYear(o, year).Where(t => t.EducationFormType == EducationFormType.Normal).ToList();
            FillCharacteristics();
            data.ThisYear = year.ToDto();
            data.LastYear = lastYear == null ? null : lastYear.ToDto();
            data.OuId = o.Id;
            data.T1Data = FillT1();
            FillT2();
            FillT3();
            FillT4();
            FillT5();
            FillT6();
            FillT7();
            data.T15Data = FillT15();
            FillT16();
            FillT17();
            data.Parameters = FillParams(o);
            return data;
        }

        //Получаем информацию по расчету ОШ-1
        private IList<OSH1T1Info> FillT1()
        {
            // First pass: at most two non-foreign study languages that have classes get one row
            // each, counting the pupils of those classes at ondate by class band. Second pass:
            // each Language-group subject taught in some group and not already listed as a study
            // language gets a row for Regular lessons and a second row for all other lesson types.
            // Regular rows are appended as found; the other rows are held back and numbered after
            // the last regular row, with codes taken from cnt in the order rows are created.
            IList<OSH1T1Info> list = new List<OSH1T1Info>();
            // Holds the non-regular rows so they can be numbered and appended only after every
            // regular row.
            IList another = new ArrayList();
            // Upper-cased texts of the study languages already given a row; the second pass
            // compares them with the upper-cased first word of a subject text so the same language
            // is not listed twice.
            IList nonexactus = new ArrayList();

            IList rfLangs = GetRFLangs();
            OSH1T1Info lineA, lineB;
            int cnt = 1;
            // rip counts languages that produced a row; after two, further languages are skipped
            // even when they have classes.
            int rip = 0;

            foreach (LanguageType stLang in rfLangs)
            {
                IList classByLang = GetClassesByStudyLang(stLang);
                if (classByLang.Count > 0 && rip < 2)
                {
                    rip++;
                    string langText1 = "Язык обучения: " + stLang.Text;
                    lineA = new OSH1T1Info { T1_1 = langText1 };
                    nonexactus.Add(stLang.Text.ToUpper());
                    // Codes here get a plain leading "0", so the first rows read "01", "02" and so
                    // on.
                    lineA.T1_2 = "0" + cnt;
                    cnt++;
                    foreach (SchoolClass schcl in classByLang)
                    {
                        int count = GetStudCount(schcl, ondate);
                        // Band mapping: Classless goes to T1_3, classes 1 to 4 to T1_4 through
                        // T1_7, classes 5 to 9 together to T1_8, and 10 to 12 together to T1_9,
                        // while T1_10 takes every pupil. Example: a Number7 class with 25 pupils
                        // adds 25 to T1_8 and 25 to T1_10. Any other ClassType value aborts the
                        // whole report with KiasuoException.
                        switch (schcl.ClassType)
                        {
                            case ClassType.Classless:
                                lineA.T1_3 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number1:
                                lineA.T1_4 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number2:
                                lineA.T1_5 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number3:
                                lineA.T1_6 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number4:
                                lineA.T1_7 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number5:
                            case ClassType.Number6:
                            case ClassType.Number7:
                            case ClassType.Number8:
                            case ClassType.Number9:
                                lineA.T1_8 += count;
                                lineA.T1_10 += count;
                                break;
                            case ClassType.Number10:
                            case ClassType.Number11:
                            case ClassType.Number12:
                                lineA.T1_9 += count;
                                lineA.T1_10 += count;
                                break;
                            default:
                                string text = String.Format("Номер класса меньше 0 или больше 12 {0}", schcl.ClassType);
                                throw new KiasuoException(text);
                        }
                    }

                    list.Add(lineA);
                }
            }

            IList subjs = GetSubjRFLangs();
            foreach (Subject langSubj in subjs)
            {
                IList lessInGrp = GetGroupsBySubjectLang(langSubj.Id);
                // Only the text before the first space is compared, upper-cased: a subject text
                // "Xxx язык" yields "XXX", which matches a study language with text "Xxx" that got
                // a row in the first pass.
                string subjName = langSubj.Text.ToUpper().Split(' ')[0];
                // Subjects with no lesson groups in this Ou and year produce no rows and take no
                // code.
                if (lessInGrp.Count > 0)
                {
                    if (!nonexactus.Contains(subjName))
                    {
                        lineA = new OSH1T1Info
                                    {
                                        T1_1 =
                                            "Язык, изучаемый как самостоятельный предмет: " +
                                            langSubj.Text,
                                        T1_2 = "0" + cnt
                                    };
                        // Only the regular row takes a code now; lineB keeps the placeholder "0"
                        // until the final loop renumbers it.
                        cnt++;
                        lineB = new OSH1T1Info
                                    {
                                        T1_1 =
                                            "Язык, изучаемый факультативно или в кружках: " +
                                            langSubj.Text,
                                        T1_2 = "0"
                                    };
                        foreach (LessonsInGroup lg in lessInGrp)
                        {
                            // Each LessonsInGroup row is routed by its lesson's type: Regular into
                            // lineA, anything else into lineB. A group linked to several lessons
                            // of the subject is counted once per link.
                            if (lg.Lesson.LessonType == LessonType.Regular)
                            {
                                GetOsh1T1InfoByLessonType(lineA, lg);
                            }
                            else
                            {
                                GetOsh1T1InfoByLessonType(lineB, lg);
                            }
                        }

                        // A row whose total stays zero is not added; the code cnt already gave the
                        // regular row is not reused.
                        if (lineA.T1_10 > 0)
                        {
                            list.Add(lineA);
                        }
                        if (lineB.T1_10 > 0)
                        {
                            another.Add(lineB);
                        }
                    }
                }
            }

            foreach (OSH1T1Info osh1T1Info in another)
            {
                // Codes are padded to two digits: cnt 8 gives "08", cnt 12 gives "12".
                osh1T1Info.T1_2 = (cnt > 9) ? cnt.ToString() : "0" + cnt;
                list.Add(osh1T1Info);
                cnt++;
            }

            return list;
        }


        /// <summary>
        /// Adds one group's pupil count at ondate to the band column of the group's class, with the
        /// same mapping and the same exception for an unknown ClassType as the class loop in
        /// FillT1; the caller decides which row receives it.
        /// </summary>
        private void GetOsh1T1InfoByLessonType(OSH1T1Info osh1T1Info, LessonsInGroup lg)
        {
            int count = GetCountStudentsOnDate(lg.Group, ondate);
            switch (lg.Group.SchoolClass.ClassType)
            {
                case ClassType.Classless:
                    osh1T1Info.T1_3 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number1:
                    osh1T1Info.T1_4 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number2:
                    osh1T1Info.T1_5 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number3:
                    osh1T1Info.T1_6 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number4:
                    osh1T1Info.T1_7 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number5:
                case ClassType.Number6:
                case ClassType.Number7:
                case ClassType.Number8:
                case ClassType.Number9:
                    osh1T1Info.T1_8 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                case ClassType.Number10:
                case ClassType.Number11:
                case ClassType.Number12:
                    osh1T1Info.T1_9 += count;
                    osh1T1Info.T1_10 += count;
                    break;
                default:
                    string text = String.Format("Номер класса меньше 0 или больше 12 {0}", lg.Group.SchoolClass.ClassType);
                    throw new KiasuoException(text);
            }
        }

        //количество обучающихся группы на текущую дату
        private int GetCountStudentsOnDate(StudentGroup lg, DateTime date)
        {
            // Counts the group's membership rows whose StudentInClass period contains the date,
            // both ends included; the HQL count comes back as a long and is narrowed to int.
            var queryStr = @"select count(sig.Id) from StudentInClassGroup sig where sig.Group=:grp and
:date between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate";
            return (int)session.CreateQuery(queryStr)
                .SetParameter("grp", lg)
                .SetParameter("date", date)
                .UniqueResult<long>();
        }

        /// <summary>
        /// Same selection as GetCountStudentsOnDate but returns the Student entities, which FillT16
        /// and FillT17 need in order to count a pupil once across several groups.
        /// </summary>
        private IList<Student> GetAllStudentsOnDate(StudentGroup lg, DateTime date)
        {
            var queryStr = @"select sig.StudentInClass.Student from StudentInClassGroup sig where sig.Group=:grp and
:date between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate";
            return session.CreateQuery(queryStr)
                .SetParameter("grp", lg)
                .SetParameter("date", date)
                .List<Student>();
        }

        /// <summary>
        /// Counts ClassComplect records and stand-alone classes by band, plus those with fewer than
        /// 15 pupils at ondate. Each ClassComplect of the year counts once as a whole, and its
        /// classes are remembered so the second loop, over allClasses, counts only classes outside
        /// any ClassComplect. A ClassComplect containing any class with a CorrectionType is left
        /// out of every counter.
        /// </summary>
        private void FillT3()
        {
            var t3 = new OSH1T3Info();
            IList schClassList = allClasses;
            IList complects = GetClassComplectByYear(thisYear);
            IList schClListProceed = new ArrayList();
            foreach (ClassComplect complect in complects)
            {
                int complCount = 0;
                bool isCorrect = false;
                foreach (SchoolClass sc in complect.Classes)
                {
                    schClListProceed.Add(sc);
                    complCount += GetStudCount(sc, ondate);
                    if (sc.CorrectionType != null) isCorrect = true;
                }
                // Bands rely on the ordering of ClassType; Classless precedes Number1 (FillT4
                // iterates from Classless up through Number1 to Number12), so "<= Number4"
                // includes Classless.
                if (complect.ClassType <= ClassType.Number4 && !isCorrect)
                {
                    t3.T3_01 += 1;
                }
                if (complect.ClassType >= ClassType.Number5 && complect.ClassType <= ClassType.Number9 && !isCorrect)
                {
                    t3.T3_02 += 1;
                }
                if (complect.ClassType >= ClassType.Number10 && complect.ClassType <= ClassType.Number12 && !isCorrect)
                {
                    t3.T3_03 += 1;
                }
                // The size test uses the pupil total of the whole ClassComplect: classes of 8 and
                // 6 pupils give 14, so the set adds one to T3_04, not two.
                if (complCount < 15 && !isCorrect)
                {
                    t3.T3_04 += 1;
                }
            }



            foreach (SchoolClass sc in schClassList)
            {
                if (!schClListProceed.Contains(sc))
                {
                    if (sc.CorrectionType == null && sc.EducationFormType == EducationFormType.Normal)
                    {
                        if (sc.ClassType <= ClassType.Number4)
                        {
                            t3.T3_01 += 1;
                        }
                        if (sc.ClassType >= ClassType.Number5 && sc.ClassType <= ClassType.Number9)
                        {
                            t3.T3_02 += 1;
                        }
                        if (sc.ClassType >= ClassType.Number10)
                        {
                            t3.T3_03 += 1;
                        }
                        if (GetStudCount(sc, ondate) < 15)
                        {
                            t3.T3_04 += 1;
                        }
                    }
                }

            }
            data.T3Data = t3;
        }

        // Количество учеников в классе
        private int GetStudCount(SchoolClass sc, DateTime date)
        {
            // Counts the class's StudentInClass rows whose period contains the date, both ends
            // inclusive; FillT1, FillT3 and FillT7 take every per-class pupil figure from here.
            return (int)session.CreateQuery(@"select count(*) from StudentInClass sic 
where sic.SchoolClass=:sc and :now between sic.Period.BeginDate and sic.Period.EndDate")
                .SetParameter("sc", sc)
                .SetParameter("now", date)
                .UniqueResult<long>();
        }

        //Получаем количество обучающихся, распределенных по учебным планам
        private void FillT4()
        {
            // Builds the per-class-type rows of the T4 section plus the single figures in
            // T4EnhData. Counters live in arrays of 18 slots where the class loop writes slot
            // (int)sc.ClassType and slot 17 carries the running total for every category. The
            // countPrih column does not come from class data at all but from Ou properties in
            // folder Stroka0401.
            List<OSH1T4Info> list = new List<OSH1T4Info>();
            OSH1T4Info line;
            var enhData = new OSH1T4EnhInfo();
            // The study plan for this Ou and year; the count queries below filter on its Id.
            var plan = StudyPlanService.Get(ou.Id, thisYear.Id);

            // T4_19 is set only when IsInternatSchool or IsCadetSchool is true and
            // IsCorrectionSchool is false; if both flags hold together with IsCorrectionSchool, it
            // keeps its default, and every other Ou gets 0.
            if (ou.IsInternatSchool || ou.IsCadetSchool)
            {
                if (!ou.IsCorrectionSchool) enhData.T4_19 = GetCountOfStudentsSirotWithoutEveningEduForm(plan);
            }
            else
            {
                enhData.T4_19 = 0;
            }

            // These four figures are per-plan counts at ondate, independent of the per-class loop
            // below.
            enhData.T4_21 = GetCountOfStudentsByStudyType(plan, ondate, StudyType.Individual);
            enhData.T4_22 = GetCountOfStudentsIndividualStudyInvalid(plan, ondate);
            enhData.T4_24 = GetCountOfStudentsInvalidWithoutCorrection(plan, ondate);
            enhData.T4_25 = GetCountOfStudentsByStudyType(plan, ondate, StudyType.Advanced);

            var countAll = new int[18];
            var countTrain = new int[18];
            var countPrih = new int[18];
            var countVtor = new int[18];
            var countGirls = new int[18];

            var countRetarded = new int[18];
            var countRetardedTrain = new int[18];
            var countMentalNeeds = new int[18];
            var countMentalNeedsTrain = new int[18];
            var countPhysicalNeeds = new int[18];
            var countPhysicalNeedsTrain = new int[18];

            IList<OuProperty> props
                = GetOsh1CharsInFolderByInnerId(ou, OuPropertyFolder.Stroka0401);
            // Dictionary.Add throws ArgumentException if the folder returns two properties of the
            // same type, so at most one value per type is expected.
            var dictProp = new Dictionary<OuPropertyType, OuProperty>();
            foreach (OuProperty prop in props)
            {
                dictProp.Add(prop.OuPropertyType, prop);
            }
            // Slots 0 to 12 of countPrih come from properties Num0401 to Num0413; a missing
            // property counts as 0, and each value is also added to slot 17.
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0401, 0);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0402, 1);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0403, 2);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0404, 3);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0405, 4);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0406, 5);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0407, 6);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0408, 7);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0409, 8);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0410, 9);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0411, 10);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0412, 11);
            AddPrihodData(countPrih, dictProp, OuPropertyType.Num0413, 12);

            // Надо обойти по каждому классу его учеников
            foreach (SchoolClass sc in allClasses)
            {
                IList<Student> listStud = GetStudents(sc, ondate);
                // Tests run in order IsPshycoRetarded, IsPhysicallyRetarded, IsMentallyRetarded,
                // and the first match wins, so each class lands in exactly one category. Classes
                // with no CorrectionType, or with one that matches none of the three tests, fall
                // into the general columns, which alone also feed the girls count.
                if (sc.CorrectionType != null && sc.CorrectionType.Value.IsPshycoRetarded())
                {
                    countMentalNeeds[(int)sc.ClassType] += 1;
                    countMentalNeeds[17] += 1;
                    // One class adds 1 to its category counter and its pupil count to the paired
                    // Train counter: a class of 12 adds 1 and 12 to the slot for its type and to
                    // slot 17.
                    countMentalNeedsTrain[(int)sc.ClassType] += listStud.Count;
                    countMentalNeedsTrain[17] += listStud.Count;
                }
                else if (sc.CorrectionType != null && sc.CorrectionType.Value.IsPhysicallyRetarded())
                {
                    countPhysicalNeeds[(int)sc.ClassType] += 1;
                    countPhysicalNeeds[17] += 1;
                    countPhysicalNeedsTrain[(int)sc.ClassType] += listStud.Count;
                    countPhysicalNeedsTrain[17] += listStud.Count;
                }
                else
                {
                    if (sc.CorrectionType.HasValue && sc.CorrectionType.Value.IsMentallyRetarded())
                    {
                        countRetarded[(int)sc.ClassType] += 1;
                        countRetarded[17] += 1;
                        countRetardedTrain[(int)sc.ClassType] += listStud.Count;
                        countRetardedTrain[17] += listStud.Count;
                    }
                    else
                    {
                        countAll[(int)sc.ClassType] += 1;
                        countAll[17] += 1;

                        int countStudInC = listStud.Count;
                        countTrain[(int)sc.ClassType] += countStudInC;
                        countTrain[17] += countStudInC;

                        int count2 = CountGirlsInClass(sc);
                        countGirls[(int)sc.ClassType] += count2;
                        countGirls[17] += count2;
                    }
                }

                // Compensatory classes add their pupils to T4_23 whatever category they fell into
                // above.
                if (sc.Compensatory)
                {
                    enhData.T4_23 += listStud.Count;
                }

                foreach (Student student in listStud)
                {
                    // Only classes without a CorrectionType contribute to countVtor, and
                    // IsVtorogodnik runs one query per pupil.
                    if (sc.CorrectionType == null && IsVtorogodnik(student, ondate))
                    {
                        countVtor[(int)sc.ClassType] += 1;
                        countVtor[17] += 1;
                    }
                }
            }

            // The loop below emits one row per ClassType from Classless to Number12, reading slot
            // (int)key of each array. For Number1, Number2 and Number3 the switch first adds a row
            // with code "02", "05" or "07" filled from slot 13, 14 or 15; after the Number1 row
            // comes a fixed all-zero row "04", and after Number12 the total row "18" built from
            // slot 17.
            int num = 0;
            // цикл - генерация строк отчета
            for (ClassType key = ClassType.Classless; key <= ClassType.Number12; key++)
            {
                line = new OSH1T4Info();
                switch (key)
                {
                    case ClassType.Number1:
                        num++;
                        line = new OSH1T4Info
                                   {
                                       T4_1 = key.GetClassText(),
                                       T4_2 = "02",
                                       T4_3 = countAll[13].ToString(),
                                       T4_4 = countTrain[13].ToString(),
                                       T4_5 = countPrih[13].ToString(),
                                       T4_6 = countVtor[13].ToString(),
                                       T4_7 = countGirls[13].ToString(),
                                       T4_8 = countRetarded[13].ToString(),
                                       T4_9 = countRetardedTrain[13].ToString(),
                                       T4_10 = countMentalNeeds[13].ToString(),
                                       T4_11 = countMentalNeedsTrain[13].ToString(),
                                       T4_12 = countPhysicalNeeds[13].ToString(),
                                       T4_13 = countPhysicalNeedsTrain[13].ToString()
                                   };
                        list.Add(line);
                        line = new OSH1T4Info();
                        break;
                    case ClassType.Number2:
                        num++;
                        line = new OSH1T4Info
                                   {
                                       T4_1 = key.GetClassText(),
                                       T4_2 = "05",
                                       T4_3 = countAll[14].ToString(),
                                       T4_4 = countTrain[14].ToString(),
                                       T4_5 = countPrih[14].ToString(),
                                       T4_6 = countVtor[14].ToString(),
                                       T4_7 = countGirls[14].ToString(),
                                       T4_8 = countRetarded[14].ToString(),
                                       T4_9 = countRetardedTrain[14].ToString(),
                                       T4_10 = countMentalNeeds[14].ToString(),
                                       T4_11 = countMentalNeedsTrain[14].ToString(),
                                       T4_12 = countPhysicalNeeds[14].ToString(),
                                       T4_13 = countPhysicalNeedsTrain[14].ToString()
                                   };
                        list.Add(line);
                        line = new OSH1T4Info();
                        break;
                    case ClassType.Number3:
                        num++;
                        line = new OSH1T4Info
                                   {
                                       T4_1 = key.GetClassText(),
                                       T4_2 = "07",
                                       T4_3 = countAll[15].ToString(),
                                       T4_4 = countTrain[15].ToString(),
                                       T4_5 = countPrih[15].ToString(),
                                       T4_6 = countVtor[15].ToString(),
                                       T4_7 = countGirls[15].ToString(),
                                       T4_8 = countRetarded[15].ToString(),
                                       T4_9 = countRetardedTrain[15].ToString(),
                                       T4_10 = countMentalNeeds[15].ToString(),
                                       T4_11 = countMentalNeedsTrain[15].ToString(),
                                       T4_12 = countPhysicalNeeds[15].ToString(),
                                       T4_13 = countPhysicalNeedsTrain[15].ToString()
                                   };
                        list.Add(line);
                        line = new OSH1T4Info();
                        break;
                }

                line.T4_1 = key.GetClassText();
                if (key == ClassType.Classless)
                {
                    num++;
                }
                line.T4_2 = (num >= 10) ? num.ToString() : ("0" + num);
                num++;
                line.T4_3 = countAll[(int)key].ToString();
                line.T4_4 = countTrain[(int)key].ToString();
                line.T4_5 = countPrih[(int)key].ToString();
                line.T4_6 = countVtor[(int)key].ToString();
                line.T4_7 = countGirls[(int)key].ToString();
                line.T4_8 = countRetarded[(int)key].ToString();
                line.T4_9 = countRetardedTrain[(int)key].ToString();
                line.T4_10 = countMentalNeeds[(int)key].ToString();
                line.T4_11 = countMentalNeedsTrain[(int)key].ToString();
                line.T4_12 = countPhysicalNeeds[(int)key].ToString();
                line.T4_13 = countPhysicalNeedsTrain[(int)key].ToString();
                list.Add(line);

                if (key == ClassType.Number1)
                {
                    num++;
                    line =
                        new OSH1T4Info
                            {
                                T4_1 = "1-й класс, организ. в дошк. учр.",
                                T4_2 = "04",
                                T4_3 = "0",
                                T4_4 = "0",
                                T4_5 = "0",
                                T4_6 = "0",
                                T4_7 = "0",
                                T4_8 = "0",
                                T4_9 = "0",
                                T4_10 = "0",
                                T4_11 = "0",
                                T4_12 = "0",
                                T4_13 = "0"
                            };
                    list.Add(line);
                }
                if (key == ClassType.Number12)
                {
                    line = new OSH1T4Info
                               {
                                   T4_1 = "Всего сумма строк (01-17)",
                                   T4_2 = "18",
                                   T4_3 = countAll[17].ToString(),
                                   T4_4 = countTrain[17].ToString(),
                                   T4_5 = countPrih[17].ToString(),
                                   T4_6 = countVtor[17].ToString(),
                                   T4_7 = countGirls[17].ToString(),
                                   T4_8 = countRetarded[17].ToString(),
                                   T4_9 = countRetardedTrain[17].ToString(),
                                   T4_10 = countMentalNeeds[17].ToString(),
                                   T4_11 = countMentalNeedsTrain[17].ToString(),
                                   T4_12 = countPhysicalNeeds[17].ToString(),
                                   T4_13 = countPhysicalNeedsTrain[17].ToString()
                               };
                    list.Add(line);
                }
            }

            // T4_20 copies the total of pupils in classes counted under IsMentallyRetarded, and
            // only when IsCorrectionSchool is true; otherwise it keeps its default.
            if (ou.IsCorrectionSchool)
            {
                enhData.T4_20 = countRetardedTrain[17];
            }

            data.T4Data = list;
            data.T4EnhData = enhData;
        }


        /// <summary>
        /// Writes one property value into slot row and adds it to the total slot 17; a missing
        /// property type gives 0. Calling it twice for the same row would overwrite the slot but
        /// add to the total twice.
        /// </summary>
        private static void AddPrihodData(int[] t4_5row, IDictionary<OuPropertyType, OuProperty> props,
                                          OuPropertyType type, int row)
        {
            int prih = 0;
            if (props.ContainsKey(type))
            {
                prih = props[type].GetDataAsInt();
            }
            t4_5row[17] += prih;
            t4_5row[row] = prih;
        }

        /// <summary>
        /// Получить объект о зачислении в ОУ для ученика на определенную дату.
        /// </summary>
        /// <param name="stud">Ученик, для которого ищем данные</param>
        /// <param name="date">Дата</param>
        /// <returns>Объект или null, если указанный ученик в эту дату не зачислен.</returns>
        private StudentInOu GetStudentInOuForDate(Student stud, DateTime date)
        {
            // Returns the StudentInOu whose period contains the date, both ends inclusive.
            // UniqueResult yields null when nothing matches and throws when more than one row
            // matches.
            IQuery query =
                session.CreateQuery(
                    "from StudentInOu as p where p.Student.Id=:studentId and p.Period.BeginDate <= :now and p.Period.EndDate >= :now");
            query.SetParameter("studentId", stud.Id);
            query.SetParameter("now", date);
            return query.UniqueResult<StudentInOu>();
        }

        /// <summary>
        /// Проверка на второгодничество ученика
        /// </summary>
        /// <param name="stud">Ученик</param>
        /// <param name="date">Дата</param>
        /// <returns>true - являтся второгодником, иначе - false</returns>
        private bool IsVtorogodnik(Student stud, DateTime date)
        {
            // True when at least one uncancelled order of type RepeatedCourse names the pupil and
            // is dated from one year before the date up to the date, both ends included. Example:
            // for 6 September of year Y, orders from 6 September of Y-1 through that day count.
            return session.CreateQuery(
                @"select 1 from StudentToOrder sto
where sto.Order.OrderInfo.OrderDate between :begin and :end 
and sto.Order.OrderInfo.OrderType = :stayAnotherYear
and sto.Order.OrderInfo.CancelledBy is null
and sto.Student = :student")
                .SetParameter("begin", date.AddYears(-1))
                .SetParameter("end", date)
                .SetParameter("stayAnotherYear", OrderType.RepeatedCourse)
                .SetParameter("student", stud)
                .List<int>().Count > 0;
        }

        /// <summary>
        /// Получить список действующих учеников в данном классе
        /// </summary>
        /// <param name="sc">Класс</param>
        /// <param name="date">Дата, на которую необходимо получить учеников</param>
        /// <returns>Список учеников в классе на указанную дату</returns>
        private IList<Student> GetStudents(SchoolClass sc, DateTime date)
        {
            // Returns the pupils whose StudentInClass row for this class covers the date; each
            // matching row yields one entry.
            IQuery query =
                session.CreateQuery(
                    @"select p.Student from StudentInClass as p 
                    where p.SchoolClass.Id=:classId and :now between p.Period.BeginDate and p.Period.EndDate");
            query.SetParameter("classId", sc.Id);
            query.SetParameter("now", date);
            return query.List<Student>();
        }

        /// <summary>
        /// Loads the folder's property slots for this Ou and year and keeps only those holding a
        /// stored property, so the list length is the number of filled values rather than the
        /// number of defined types.
        /// </summary>
        private IList<OuProperty> GetOsh1CharsInFolderByInnerId(Ou o, OuPropertyFolder folderType)
        {
            IList<OuPropertyWithType> props = OuPropertyDao.GetForFolder(o.Id, folderType, thisYear.Id);
            return props.Where(prop => prop.Property != null).Select(prop => prop.Property).ToList();
        }

        /// <summary>
        /// Counts distinct StudentInClass rows at the date in normal-form, non-correction classes
        /// of the plan whose pupil has a Deviation.Invalid value.
        /// </summary>
        private int GetCountOfStudentsInvalidWithoutCorrection(DtoStudyPlan sp, DateTime date)
        {
            IQuery query = session.CreateQuery
                (@"select count(distinct sic.Id)
					from  StudentInClass as sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = :normal and
					:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.SchoolClass.CorrectionType is null and
                    sic.Student.Deviation.Invalid is not null");
            query.SetParameter("planId", sp.Id);
            query.SetParameter("normal", EducationFormType.Normal);
            query.SetParameter("date", date);
            return (int)query.UniqueResult<long>();
        }

        /// <summary>
        /// Narrows to StudentInClass rows with StudyType Individual whose pupil has a
        /// Deviation.Invalid value and whose health deviation text equals the HomeLearningInvalid
        /// parameter, in classes of the plan with EducationFormType 0 at the date.
        /// </summary>
        private int GetCountOfStudentsIndividualStudyInvalid(DtoStudyPlan sp, DateTime date)
        {
            IQuery query = session.CreateQuery
                (@"select count(sic.Id) 
					from StudentInClass as sic                    
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
					:date between sic.Period.BeginDate and sic.Period.EndDate and                    
                    sic.StudyType  = :individual and
                    sic.Student.Deviation.Invalid is not null and  
                    sic.Student.Deviation.Health.Text = :devType");
            query.SetParameter("planId", sp.Id);
            query.SetParameter<StudyType>("individual", StudyType.Individual);
            query.SetParameter("date", date);
            query.SetParameter("devType", HealthDeviationType.HomeLearningInvalid);
            return (int)query.UniqueResult<long>();
        }

        /// <summary>
        /// Counts StudentInClass rows of the given StudyType at the date in the plan's classes of
        /// EducationFormType 0; FillT4 calls it for Individual and Advanced.
        /// </summary>
        private int GetCountOfStudentsByStudyType(DtoStudyPlan sp, DateTime date, StudyType studyType)
        {
            return (int)session.CreateQuery
                (@"select count(sic.Id) from StudentInClass as sic
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and
					:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.StudyType  = :studyType")
                    .SetParameter("planId", sp.Id)
                    .SetParameter("studyType", studyType)
                    .SetParameter("date", date)
                    .UniqueResult<long>();
        }

        /// <summary>
        /// Takes no date and uses ondate directly; counts StudentInClass rows whose pupil has an
        /// Orphan value.
        /// </summary>
        private int GetCountOfStudentsSirotWithoutEveningEduForm(DtoStudyPlan sp)
        {
            return (int)session.CreateQuery
                (@"select count(sic.Id) 
					from StudentInClass as sic 
					where sic.SchoolClass.StudyPlan.Id = :planId and
                    sic.SchoolClass.EducationFormType = 0 and         
		   			:date between sic.Period.BeginDate and sic.Period.EndDate and
                    sic.Student.Orphan is not null")
                    .SetParameter("planId", sp.Id)
                    .SetParameter("date", ondate)
                    .UniqueResult<long>();
        }

        //Получаем информацию по расчету ОШ-1
        private void FillT5()
        {
            // Row i stands for birth year L - i, where L is thisYear.YearNumber - 5 held in the
            // local lastYear (which hides the field of that name), labelled with age 5 + i and
            // code i + 1. Pupils enrolled at ondate are placed by birth year, and row 13 gathers
            // everyone born in L - 13 or earlier. Slot 14 of each array collects column totals.
            // Example: for YearNumber Y, row 0 is birth year Y - 5 with "5 лет", and row 13 is Y -
            // 18 with "18 лет и старше".
            int[] year = new int[15];
            int[] count = new int[15];
            int[] classic = new int[15];
            int[] students = new int[15];
            int[] girls = new int[15];
            int[] disabled = new int[15];

            int lastYear = thisYear.YearNumber - 5;
            int countLess10 = 0;
            for (int i = 0; i <= 13; i++)
            {
                year[i] = lastYear - i;
                count[i] = 5 + i;
                classic[i] = i + 1;
            }

            var output = new List<OSH1T5Info>();

            //Вытаскиваем всех обучающихся на текущую дату
            IList studInClasses = GetStudentsInClassNow();
            foreach (StudentInClass stic in studInClasses)
            {
                // A pupil without a birth date gets an ERROR entry and is left out of every count,
                // T5_16 included.
                if (stic.Student.Person.BirthDate == null)
                {
                    string errorMessage = String.Format("Незаполнена дата рождения у {0}", stic.Student);
                    Errors.AddError(ReportErrorType.INVALIDDATA, errorMessage, stic.Student.ToDtoStudent(),
                                    DbErrorType.ERROR);
                    continue;
                }

                // Correction-class pupils stay out of the rows; they count in T5_16 only when L
                // minus the birth year exceeds 10, so birth in L - 11 counts and birth in L - 10
                // does not.
                if (stic.SchoolClass.CorrectionType != null)
                {
                    if (lastYear - stic.Student.Person.BirthDate.Value.Year > 10)
                    {
                        countLess10++;
                    }
                    continue;
                }

                // Birth before L - 14 is reported but not skipped, so such a pupil still lands in
                // row 13.
                if (stic.Student.Person.BirthDate.Value.Year < lastYear - 14)
                {
                    string errorMessage = String.Format("Странная дата рождения: {0} у ученика {1}", stic.Student.Person.BirthDate, stic.Student);
                    Errors.Add(new ReportError(ReportErrorType.INVALIDDATA, errorMessage, stic.Student.ToDtoStudent(),
                                    DbErrorType.ERROR));
                }

                // Birth after L is reported and skipped, since no row is younger than row 0.
                if (stic.Student.Person.BirthDate.Value.Year > lastYear)
                {
                    string errorMessage = String.Format("Странная дата рождения: {0} у ученика {1}", stic.Student.Person.BirthDate, stic.Student);
                    Errors.AddError(new ReportError(ReportErrorType.INVALIDDATA, errorMessage, stic.Student.ToDtoStudent(),
                                    DbErrorType.ERROR));
                    continue;
                }

                SchoolClass cls = GetCurrentClass(stic.Student, ondate);
                // The index L - birthYear runs from 0 to 12 here: a pupil born in L - 3 adds to
                // students[3]. Anyone older goes to slot 13.
                if (stic.Student.Person.BirthDate.Value.Year >= lastYear - 12)
                {
                    students[lastYear - stic.Student.Person.BirthDate.Value.Year]++;
                    if (stic.Student.Person.Sex == Sex.Female)
                    {
                        girls[lastYear - stic.Student.Person.BirthDate.Value.Year]++;
                    }
                    // The fifth column counts pupils whose class at ondate is above Number9; when
                    // GetCurrentClass returns null the pupil is left out of that column only.
                    if (cls != null && cls.ClassType > ClassType.Number9)
                    {
                        disabled[lastYear - stic.Student.Person.BirthDate.Value.Year]++;
                    }
                }
                else
                {
                    if (stic.Student.Person.Sex == Sex.Female)
                    {
                        girls[13]++;
                    }
                    students[13]++;
                    if (cls != null && cls.ClassType > ClassType.Number9)
                    {
                        disabled[13]++;
                    }
                }
            }

            // цикл - формирование строк таблицы
            for (int i = 0; i <= 13; i++)
            {
                var line = new OSH1T5Info
                               {
                                   T5_1_1 = year[i] + " г.",
                                   T5_1_2 = count[i] + " лет"
                               };
                if (i == 13)
                {
                    line.T5_1_1 = year[i] + " г. и ранее";
                    line.T5_1_2 = count[i] + " лет и старше";
                }
                // Codes are padded: 1 to 9 become "01" to "09", while 10 to 14 stay as they are.
                line.T5_2 = ((classic[i].ToString().Length > 1) ? classic[i].ToString() : "0" + classic[i]);
                line.T5_3 = students[i].ToString();
                students[14] += students[i];
                line.T5_4 = girls[i].ToString();
                girls[14] += girls[i];
                // Rows 0 to 7 print "X" in the fifth column and add nothing to its total, so
                // T5_15_5 sums rows 8 to 13 only.
                if (i < 8)
                {
                    line.T5_5 = "X";
                }
                else
                {
                    line.T5_5 = disabled[i].ToString();
                    disabled[14] += disabled[i];
                }
                output.Add(line);
            }

            data.T5Data = output;


            var line2 = new OSH1T5EnhInfo
                                  {
                                      T5_15_3 = students[14],
                                      T5_15_4 = girls[14],
                                      T5_15_5 = disabled[14],
                                      T5_16 = countLess10
                                  };
            data.T5EnhInfo = line2;
        }

        /// <summary>
        /// Получить текущий класс ученика
        /// </summary>
        /// <param name="student">Ученик</param>
        /// <param name="date">На какую дату</param>
        /// <returns></returns>
        private SchoolClass GetCurrentClass(Student student, DateTime date)
        {
            // Class of the pupil whose StudentInClass row covers the date, or null; UniqueResult
            // throws when two rows cover the date.
            IQuery query = session.CreateQuery(
                "select p.SchoolClass from StudentInClass as p where p.Student.Id=:studentId and :now between p.Period.BeginDate and p.Period.EndDate");
            query.SetParameter("studentId", student.Id);
            query.SetParameter("now", date);
            return query.UniqueResult<SchoolClass>();
        }

        /// <summary>
        /// Starts with the "Учитель" row "01" taken from OuDao, then adds one row per filled
        /// property of folder Row63, its code from the map f. A property type other than Num0501 to
        /// Num0505 in that folder makes the indexer throw KeyNotFoundException. For Num0504 and
        /// Num0505 the stored value is replaced by a worker count computed from Stavka records.
        /// </summary>
        private void FillT6()
        {
            int ccFather = 0,
                ccTop = 0,
                workersDoct = 0,
                workersNurse = 0;
            IList<OSH1T6Info> list = new List<OSH1T6Info>();

            //Получаем список и объем совместителей

            OSH1T6Info line = new OSH1T6Info {T6_1 = "Учитель", T6_2 = "01", T6_3 = OuDao.GetCountTeacherInOu(ou, ondate).ToString()};


            list.Add(line);
            IList<OuProperty> props
                = GetOsh1CharsInFolderByInnerId(ou, OuPropertyFolder.Row63);
            var f = new Dictionary<OuPropertyType, int>();
            f.Add(OuPropertyType.Num0501, 2);
            f.Add(OuPropertyType.Num0502, 3);
            f.Add(OuPropertyType.Num0503, 4);
            f.Add(OuPropertyType.Num0504, 5);
            f.Add(OuPropertyType.Num0505, 6);
            foreach (OuProperty prop in props)
            {
                line = new OSH1T6Info
                           {
                               T6_1 = properties[prop.OuPropertyType].Text,
                               T6_2 = f[prop.OuPropertyType].ToString("00"),
                               T6_3 = prop.GetDataAsInt().ToString()
                           };
                if (prop.OuPropertyType == OuPropertyType.Num0504)
                {
                    // workersDoct and ccFather start at 0 and serve only this call, so the
                    // returned accumulated total equals the number of distinct workers found for
                    // doctJob.
                    line.T6_3 = IncreaseWorkers(ou, doctJob, ref workersDoct, ref ccFather, ondate).ToString();
                }
                if (prop.OuPropertyType == OuPropertyType.Num0505)
                {
                    line.T6_3 = IncreaseWorkers(ou, nurseJob, ref workersNurse, ref ccTop, ondate).ToString();
                }
                list.Add(line);
            }



            data.T6Data = list;
        }



        private int IncreaseWorkers(Ou o, string jobList, ref int inStaff, ref int total, DateTime date)
        {
            // The job list is formatted into the query text, while the Ou and date are bound as
            // parameters; the date must fall inside the Stavka period, both ends included.
            var query = string.Format(@"select distinct s from
Worker w, Stavka s where w.Ou = :ou and s.Worker = w and s.Job.Id in ({0}) and
:d between s.Period.BeginDate and s.Period.EndDate",
                                      jobList);
            IQuery q = session.CreateQuery(query);
            q = q.SetParameter("ou", o).SetParameter("d", date);
            IList list = q.List();
            return IncreaseStaff(list, ref inStaff, ref total);
        }

        /// <summary>
        /// Counts distinct workers among the Stavka records: a worker with any NotSovm record
        /// counts under inStaffWorkers only, and a worker with only Sovm records counts once under
        /// compatibles, whatever order the records come in. Example: worker A with one Sovm and one
        /// NotSovm record plus worker B with only Sovm add 1 to inStaff and 2 to total. The return
        /// value is the updated total, not only this call's count.
        /// </summary>
        private static int IncreaseStaff(IList stavka, ref int inStaff, ref int total)
        {
            IList<Worker> inStaffWorkers = new List<Worker>();
            IList<Worker> compatibles = new List<Worker>();
            foreach (Stavka st in stavka)
            {
                if (st.JobType == JobType.Sovm && (!inStaffWorkers.Contains(st.Worker)) && !compatibles.Contains(st.Worker))
                {
                    compatibles.Add(st.Worker);
                }
                if (st.JobType == JobType.NotSovm)
                {
                    if (compatibles.Contains(st.Worker))
                    {
                        compatibles.Remove(st.Worker);
                    }
                    if (!inStaffWorkers.Contains(st.Worker))
                    {
                        inStaffWorkers.Add(st.Worker);
                    }
                }
            }
            inStaff += inStaffWorkers.Count;
            total += compatibles.Count + inStaffWorkers.Count;
            return total;
        }

        /// <summary>
        /// Counts classes and their pupils at ondate for SmenaType.First (T7_3, T7_4) and
        /// SmenaType.Second (T7_5, T7_6); a class with any other Smena value is not counted.
        /// </summary>
        private void FillT7()
        {
            IList classes = allClasses;
            var line = new OSH1T7Info {T7_1 = "Всего", T7_2 = "01"};
            foreach (SchoolClass sc in classes)
            {
                if (sc.Smena == SmenaType.First)
                {
                    line.T7_3 += 1;
                    line.T7_4 += GetStudCount(sc, ondate);
                }
                if (sc.Smena == SmenaType.Second)
                {
                    line.T7_5 += 1;
                    line.T7_6 += GetStudCount(sc, ondate);
                }
            }
            data.T7Data = line;
        }

        /// <summary>
        /// One row per reason from the LeavingReasonTypeForOSHEx dictionary ordered by Key, coded
        /// from "02" upward, follows the summary row "01". With no previous study year the rows
        /// carry only the reason text and default counts, because GetOsh1T15ByReason needs
        /// lastYear.
        /// </summary>
        public IList<OSH1T15Info> FillT15()
        {
            IList<LeavingReasonTypeForOSHEx> list = session
                .CreateQuery("from LeavingReasonTypeForOSHEx t order by t.Key")
                .List<LeavingReasonTypeForOSHEx>();

            var line = new OSH1T15Info {T15_1 = "Всего выбыло (сумма строк 02-06, 08-15)", T15_2 = "01" };

            var list2 = new List<OSH1T15Info> {line};

            int count = 2;
            foreach (LeavingReasonTypeForOSHEx ex in list)
            {
                OSH1T15Info o = lastYear == null ? new OSH1T15Info { T15_1 = ex.Text } : GetOsh1T15ByReason(ex.Key);
                o.T15_2 = count.ToString("00");
                count++;
                // Others gets its own row but stays out of the summary row.
                if (ex.Key != LeavingReasonTypeForOSH.Others)
                {
                    list2[0].T15_3 += o.T15_3;
                    list2[0].T15_4 += o.T15_4;
                    list2[0].T15_5 += o.T15_5;
                }
                list2.Add(o);
            }
            return list2;
        }

        /// <summary>
        /// Rows "01" to "03" cover class bands 1-4, 5-9 and 10-12 from GetT16ByClasses; row "04"
        /// sums their eight main columns, and row "05" sums each band's T16_5_* sub-counts into
        /// matching columns. The bands are added first so the output reads 01, 02, 03, 04, 05.
        /// </summary>
        private void FillT16()
        {
            var listM = new List<OSH1T16Info>();




            var el3 = new OSH1T16Info { T16_1 = "из них (стр.04) изучающих 2-ой иностранный язык", T16_2 = "05" };

            var total = new OSH1T16Info { T16_1 = "Всего (сумма строк 01-03)", T16_2 = "04" };

            OSH1T16Info calc = GetT16ByClasses(ClassType.Number1, ClassType.Number4);
            calc.T16_1 = "1-4 классы";
            calc.T16_2 = "01";
            listM.Add(calc);
            calc = GetT16ByClasses(ClassType.Number5, ClassType.Number9);
            calc.T16_1 = "5-9 классы";
            calc.T16_2 = "02";

            listM.Add(calc);
            calc = GetT16ByClasses(ClassType.Number10, ClassType.Number12);
            calc.T16_1 = "10-11 (12) классы";
            calc.T16_2 = "03";
            listM.Add(calc);

            foreach (OSH1T16Info info in listM)
            {
                total.T16_3 += info.T16_3;
                total.T16_4 += info.T16_4;
                total.T16_5 += info.T16_5;
                total.T16_6 += info.T16_6;
                total.T16_7 += info.T16_7;
                total.T16_8 += info.T16_8;
                total.T16_9 += info.T16_9;
                total.T16_10 += info.T16_10;
                // Sub-count fields map onto row "05" column by column: T16_5_3 into T16_3, T16_5_4
                // into T16_4, and so on up to T16_5_10 into T16_10.
                el3.T16_3 += info.T16_5_3;
                el3.T16_4 += info.T16_5_4;
                el3.T16_5 += info.T16_5_5;
                el3.T16_6 += info.T16_5_6;
                el3.T16_7 += info.T16_5_7;
                el3.T16_8 += info.T16_5_8;
                el3.T16_9 += info.T16_5_9;
                el3.T16_10 += info.T16_5_10;
            }

            listM.Add(total);
            listM.Add(el3);
            data.T16Data = listM;
        }

        /// <summary>
        /// Anotherscience is removed from the dictionary list and becomes row "01"; the other
        /// types, ordered by Key, get codes from "02". Rows coded "02" to "06" (count below 7) are
        /// also added into row "01", so row 01 holds its own type plus the first five of the
        /// others, while later rows stand alone.
        /// </summary>
        private void FillT17()
        {
            var list = new List<OSH1T17Info>();

            IEnumerable<AdvancedLearningTypeEx> exs = session
                .CreateQuery("from AdvancedLearningTypeEx t order by t.Key")
                .List<AdvancedLearningTypeEx>()
                .Where(t => t.Key != AdvancedLearningType.Anotherscience);

            var newLine = GetOsh1T17InfoByStType(AdvancedLearningType.Anotherscience);
            newLine.T17_1 = "Гуманитарный - всего";
            newLine.T17_2 = "01";

            int count = 2;
            foreach (AdvancedLearningTypeEx ex in exs)
            {
                var prevline = GetOsh1T17InfoByStType(ex.Key);
                prevline.T17_1 = ex.Text;
                prevline.T17_2 = count.ToString("00");
                if (count < 7)
                {
                    newLine.T17_3 += prevline.T17_3;
                    newLine.T17_4 += prevline.T17_4;
                    newLine.T17_5 += prevline.T17_5;
                    newLine.T17_6 += prevline.T17_6;
                    newLine.T17_7 += prevline.T17_7;
                    newLine.T17_8 += prevline.T17_8;
                    newLine.T17_9 += prevline.T17_9;
                    newLine.T17_10 += prevline.T17_10;
                }
                count++;
                list.Add(prevline);
            }

            // Row "01" is built before the loop and updated during it, then inserted at the front
            // once all sums are in.
            list.Insert(0, newLine);
            data.T17Data = list;
        }


        /// <summary>
        /// Runs one query three times, changing only the class range: 1-4, 5-9, 10-12. For each
        /// band the number of LessonsInGroup links goes to T17_3, T17_4, T17_5 with their sum in
        /// T17_6, and the number of distinct pupils at ondate in those groups goes to T17_7, T17_8,
        /// T17_9 with their sum in T17_10. Only Regular lessons of normal-form, non-correction
        /// classes of this Ou and year count.
        /// </summary>
        private OSH1T17Info GetOsh1T17InfoByStType(AdvancedLearningType type)
        {
            var info = new OSH1T17Info();
            IList someTemp = new ArrayList();

            IQuery query = session.CreateQuery(
                @"from LessonsInGroup lg 
where (lg.Group.SchoolClass.ClassType between :minClass and :maxClass) and (lg.Lesson.AdvLearningType=:type) and 
(lg.Group.SchoolClass.StudyPlan.StudyYear=:year) and (lg.Group.SchoolClass.StudyPlan.Ou.Id = :ouId) and 
(lg.Group.SchoolClass.CorrectionType is null) and (lg.Group.SchoolClass.EducationFormType = :eduForm) and 
(lg.Lesson.LessonType = :lessonType)")
                .SetParameter("minClass", ClassType.Number1)
                .SetParameter("maxClass", ClassType.Number4)
                .SetParameter("type", type)
                .SetParameter("year", thisYear)
                .SetParameter("ouId", ou.Id)
                .SetParameter("eduForm", EducationFormType.Normal)
                .SetParameter("lessonType", LessonType.Regular);

            IList<LessonsInGroup> list = query.List<LessonsInGroup>();
            info.T17_3 = list.Count;
            info.T17_6 += info.T17_3;

            foreach (LessonsInGroup lg in list)
            {
                IList<Student> students = GetAllStudentsOnDate(lg.Group, ondate);
                foreach (Student student in students)
                {
                    // A pupil found in several groups of one band counts once; someTemp is cleared
                    // between bands, so each band counts its pupils afresh.
                    if (!someTemp.Contains(student))
                    {
                        someTemp.Add(student);
                    }
                }
            }
            info.T17_7 = someTemp.Count;
            info.T17_10 += info.T17_7;

            // Setting the two range parameters on the same IQuery replaces their earlier values
            // and keeps the rest, so the second and third runs apply the same filter to a new
            // range.
            IList<LessonsInGroup> list2
                = query.SetParameter<ClassType>("minClass", ClassType.Number5).SetParameter<ClassType>("maxClass", ClassType.Number9).List<LessonsInGroup>();
            info.T17_4 = list2.Count;
            info.T17_6 += info.T17_4;
            someTemp.Clear();
            foreach (LessonsInGroup lg in list2)
            {
                IList<Student> students = GetAllStudentsOnDate(lg.Group, ondate);
                foreach (Student student in students)
                {
                    if (!someTemp.Contains(student))
                    {
                        someTemp.Add(student);
                    }
                }
            }
            info.T17_8 = someTemp.Count;
            info.T17_10 += info.T17_8;


            IList<LessonsInGroup> list3 
                = query.SetParameter<ClassType>("minClass", ClassType.Number10).SetParameter<ClassType>("maxClass", ClassType.Number12).List<LessonsInGroup>();
            info.T17_5 = list3.Count;
            info.T17_6 += info.T17_5;
            someTemp.Clear();
            foreach (LessonsInGroup lg in list3)
            {
                IList<Student> students = GetAllStudentsOnDate(lg.Group, ondate);
                foreach (Student student in students)
                {
                    if (!someTemp.Contains(student))
                    {
                        someTemp.Add(student);
                    }
                }
            }
            info.T17_9 = someTemp.Count;
            info.T17_10 += info.T17_9;
            return info;
        }

        /// <summary>
        /// Takes the distinct Regular lessons of ForeignLanguage-group subjects for the class range
        /// and sorts them by Subject.InnerId into four columns: 0, 1, 2 and everything else. Every
        /// group of a lesson adds one to that column's group count, and its pupils at ondate enter
        /// a per-column dictionary whose size becomes the pupil count. Pupils present in two
        /// columns are then counted in the T16_5_* sub-fields.
        /// </summary>
        private OSH1T16Info GetT16ByClasses(ClassType beginNum, ClassType endNum)
        {
            var info = new OSH1T16Info();
             
            // Column mapping: row3 feeds T16_3/T16_4 (InnerId 0), row7 feeds T16_7/T16_8 (InnerId
            // 1), row5 feeds T16_5/T16_6 (InnerId 2), row9 feeds T16_9/T16_10 (any other InnerId).
            // Each dictionary keeps the first lesson met for a pupil, and later lessons of the
            // same column for that pupil are ignored.
            var row3 = new Dictionary<Student, Lesson>();
            var row7 = new Dictionary<Student, Lesson>();
            var row5 = new Dictionary<Student, Lesson>();
            var row9 = new Dictionary<Student, Lesson>();

            IQuery query =
                session.CreateQuery(
                    @"select distinct lg.Lesson from LessonsInGroup lg 
where 
(lg.Group.SchoolClass.ClassType between :bnum and :enum) and 
(lg.Lesson.Subject.GroupSubject = :foreign) and 
(lg.Group.SchoolClass.StudyPlan.StudyYear=:thisyear) and 
(lg.Group.SchoolClass.StudyPlan.Ou.Id = :oucode) and 
(lg.Group.SchoolClass.CorrectionType is null) and 
(lg.Group.SchoolClass.EducationFormType=0) and
(lg.Lesson.LessonType = :lessonType)")
                    .SetParameter("bnum", beginNum)
                    .SetParameter("enum", endNum)
                    .SetParameter("oucode", ou.Id)
                    .SetParameter("thisyear", thisYear)
                    .SetParameter("lessonType", LessonType.Regular)
                    .SetParameter("foreign", GroupSubject.ForeignLanguage);
            IList lessons = query.List();

            foreach (Lesson lesson in lessons)
            {
                long innerId = lesson.Subject.InnerId;
                if (innerId <= 2 && innerId >= 0)
                {
                    switch (innerId)
                    {


                        case 0:
                            foreach (StudentGroup grp in lesson.Groups)
                            {
                                info.T16_3 += 1;
                                IList<Student> students = GetAllStudentsOnDate(grp, ondate);
                                foreach (var stud in students)
                                {
                                    if (!row3.ContainsKey(stud))
                                    {
                                        row3.Add(stud, lesson);
                                    }
                                }
                            }
                            break;
                        case 1:
                            foreach (StudentGroup grp in lesson.Groups)
                            {
                                info.T16_7 += 1;

                                IList<Student> students = GetAllStudentsOnDate(grp, ondate);
                                foreach (var stud in students)
                                {
                                    if (!row7.ContainsKey(stud))
                                    {
                                        row7.Add(stud, lesson);
                                    }
                                }
                            }
                            break;
                        case 2:
                            foreach (StudentGroup grp in lesson.Groups)
                            {
                                info.T16_5 += 1;

                                IList<Student> students = GetAllStudentsOnDate(grp, ondate);
                                foreach (var stud in students)
                                {
                                    if (!row5.ContainsKey(stud))
                                    {
                                        row5.Add(stud, lesson);
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    foreach (StudentGroup grp in lesson.Groups)
                    {
                        info.T16_9 += 1;

                        IList<Student> students = GetAllStudentsOnDate(grp, ondate);
                        foreach (var stud in students)
                        {
                            if (!row9.ContainsKey(stud))
                            {
                                row9.Add(stud, lesson);
                            }
                        }
                    }
                }
            }

            info.T16_4 += row3.Count;
            info.T16_8 += row7.Count;
            info.T16_6 += row5.Count;
            info.T16_10 += row9.Count;
            

            var elem3 = new ArrayList();
            var elem7 = new ArrayList();
            var elem5 = new ArrayList();
            var elem9 = new ArrayList();

            


            // A pupil of this column who also appears in another column counts in this column's
            // sub-count when this column's lesson wins CompareFederalHours. One pupil can add up
            // to three, one per other column, while the elem lists hold each winning lesson once.
            foreach (Student student in row3.Keys)
            {
                if (row9.ContainsKey(student))
                {
                    if (CompareFederalHours(row3, row9, student))
                    {
                        info.T16_5_4 += 1;
                        if (!elem3.Contains(row3[student]))
                        {
                            elem3.Add(row3[student]);
                        }
                    }
                }
                if (row7.ContainsKey(student))
                {
                    if (CompareFederalHours(row3, row7, student))
                    {
                        info.T16_5_4 += 1;
                        if (!elem3.Contains(row3[student]))
                        {
                            elem3.Add(row3[student]);
                        }
                    }
                }
                if (row5.ContainsKey(student))
                {
                    if (CompareFederalHours(row3, row5, student))
                    {
                        info.T16_5_4 += 1;
                        if (!elem3.Contains(row3[student]))
                        {
                            elem3.Add(row3[student]);
                        }
                    }
                }
            }

            foreach (Student student in row7.Keys)
            {
                if (row9.ContainsKey(student))
                {
                    if (CompareFederalHours(row7, row9, student))
                    {
                        info.T16_5_8 += 1;
                        if (!elem7.Contains(row7[student]))
                        {
                            elem7.Add(row7[student]);
                        }
                    }
                }
                if (row3.ContainsKey(student))
                {
                    if (CompareFederalHours(row7, row3, student))
                    {
                        info.T16_5_8 += 1;
                        if (!elem7.Contains(row7[student]))
                        {
                            elem7.Add(row7[student]);
                        }
                    }
                }
                if (row5.ContainsKey(student))
                {
                    if (CompareFederalHours(row7, row5, student))
                    {
                        info.T16_5_8 += 1;
                        if (!elem7.Contains(row7[student]))
                        {
                            elem7.Add(row7[student]);
                        }
                    }
                }
            }

            foreach (Student student in row5.Keys)
            {
                if (row9.ContainsKey(student))
                {
                    if (CompareFederalHours(row5, row9, student))
                    {
                        info.T16_5_6 += 1;
                        if (!elem5.Contains(row5[student]))
                        {
                            elem5.Add(row5[student]);
                        }
                    }
                }
                if (row3.ContainsKey(student))
                {
                    if (CompareFederalHours(row5, row3, student))
                    {
                        info.T16_5_6 += 1;
                        if (!elem5.Contains(row5[student]))
                        {
                            elem5.Add(row5[student]);
                        }
                    }
                }
                if (row7.ContainsKey(student))
                {
                    if (CompareFederalHours(row5, row7, student))
                    {
                        info.T16_5_6 += 1;
                        if (!elem5.Contains(row5[student]))
                        {
                            elem5.Add(row5[student]);
                        }
                    }
                }
            }

            foreach (Student student in row9.Keys)
            {
                if (row3.ContainsKey(student))
                {
                    if (CompareFederalHours(row9, row3, student))
                    {
                        info.T16_5_10 += 1;
                        if (!elem9.Contains(row9[student]))
                        {
                            elem9.Add(row9[student]);
                        }
                    }
                }
                if (row7.ContainsKey(student))
                {
                    if (CompareFederalHours(row9, row7, student))
                    {
                        info.T16_5_10 += 1;
                        if (!elem9.Contains(row9[student]))
                        {
                            elem9.Add(row9[student]);
                        }
                    }
                }
                if (row5.ContainsKey(student))
                {
                    if (CompareFederalHours(row9, row5, student))
                    {
                        info.T16_5_10 += 1;
                        if (!elem9.Contains(row9[student]))
                        {
                            elem9.Add(row9[student]);
                        }
                    }
                }
            }
            // These four hold the number of distinct lessons in each column that won at least one
            // comparison.
            info.T16_5_3 = elem3.Count;
            info.T16_5_7 = elem7.Count;
            info.T16_5_5 = elem5.Count;
            info.T16_5_9 = elem9.Count;


            return info;
        }

        /// <summary>
        /// Compares the two lessons stored for the pupil by total hours, federal plus regional plus
        /// Ou; on equal totals the larger HoursFederal wins. Both tests are strict, so on a full
        /// tie both directions return false and the pupil adds to neither sub-count. Example: 3+0+1
        /// against 2+1+0 gives 4 &gt; 3, true. Callers check ContainsKey first because a missing
        /// pupil makes the indexer throw.
        /// </summary>
        private static bool CompareFederalHours(IDictionary<Student, Lesson> alreadyFirstCountedList, IDictionary<Student, Lesson> alreadySecondCountedList, Student stud)
        {
            double f = alreadyFirstCountedList[stud].SubjectHours.HoursFederal
                       + alreadyFirstCountedList[stud].SubjectHours.HoursRegional
                       + alreadyFirstCountedList[stud].SubjectHours.HoursOu;
            double s = alreadySecondCountedList[stud].SubjectHours.HoursFederal
                       + alreadySecondCountedList[stud].SubjectHours.HoursRegional
                       + alreadySecondCountedList[stud].SubjectHours.HoursOu;

            if (f == s) // Если часов одинаковы сравнивается их федеральная нагрузка
            {
                return alreadyFirstCountedList[stud].SubjectHours.HoursFederal >
                       alreadySecondCountedList[stud].SubjectHours.HoursFederal;
            }
            
            return f > s;
            
        }

        /// <summary>
        /// Counts pupils who left this Ou for one reason through a LeaveOuOrder dated from the
        /// start of the previous study year to the start of this one, both inclusive, split into
        /// bands 1-4, 5-9 and 10-12. Needs lastYear set and both years to have a BeginDate, since
        /// .Value throws otherwise. The reason text comes from a cacheable query of the same
        /// dictionary, and First throws when the key is not in it.
        /// </summary>
        private OSH1T15Info GetOsh1T15ByReason(LeavingReasonTypeForOSH oshReason)
        {
            var returnInfo = new OSH1T15Info();
            DateTime bDate = lastYear.Period.BeginDate.Value;
            DateTime eDate = thisYear.Period.BeginDate.Value;
            IList<LeavingReasonTypeForOSHEx> list
                = session.CreateQuery("from LeavingReasonTypeForOSHEx").SetCacheable(true).List<LeavingReasonTypeForOSHEx>();
            returnInfo.T15_1 = list.First(ex => ex.Key == oshReason).Text;
            returnInfo.T15_3 = 0;
            returnInfo.T15_4 = 0;
            returnInfo.T15_5 = 0;

            // Disease-related leavers are chosen by a different rule: the OSH reason is theirs or
            // the general reason is CourseMapping. Other reasons take the OSH reason but not
            // CourseMapping.
            string q = string.Format(@"select so from StudentInOu so, LeaveOuOrder lo  
where (so.OrderOut.OrderInfo.OrderDate between :bDate and :eDate) and 
so.OrderOut=lo and so.Ou.Id = :osh1OuId and {0}",
                                     (oshReason == LeavingReasonTypeForOSH.FcdoDueToDisease)
                                         ? "(lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason or lo.ReasonToPlace.LeavingReasonType = :reason)"
                                         :
                                             "lo.ReasonToPlace.LeavingReasonTypeForOSH = :oshReason and lo.ReasonToPlace.LeavingReasonType != :reason");

            IQuery query = session.CreateQuery(q)
                .SetParameter("bDate", bDate)
                .SetParameter("eDate", eDate)
                .SetParameter("oshReason", oshReason)
                .SetParameter("reason", LeavingReasonType.CourseMapping)
                .SetParameter("osh1OuId", ou.Id);

            IList<StudentInOu> list2 = query.List<StudentInOu>();
            foreach (StudentInOu sio in list2)
            {
                // verifyClass stays 0 when no class can be found, and 0 falls into no band, so
                // such a pupil is reported but not counted.
                int verifyClass = 0;

                ClassType? outClassType = GetOutClassType(sio);

                // The class at the order date decides first, and a correction or non-normal class
                // excludes the pupil. Without it, LastClass can only exclude the pupil; the band
                // then comes from the StudentInClass row closed by the leave order.
                SchoolClass currClass = GetClass(sio.Student, sio.OrderOut.OrderInfo.OrderDate.Value);
                SchoolClass lastClass = sio.LastClass;
                if (currClass != null)
                {
                    if (currClass.CorrectionType != null || currClass.EducationFormType != EducationFormType.Normal)
                    {
                        continue;
                    }
                    verifyClass = (int)currClass.ClassType;
                }
                else
                {
                    if (lastClass != null)
                    {
                        if (lastClass.CorrectionType != null || lastClass.EducationFormType != EducationFormType.Normal)
                        {
                            continue;
                        }
                    }

                    if (outClassType != null)
                    {
                        verifyClass = (int)outClassType;
                    }
                    else
                    {
                        string s = String.Format("{0} не имеет параллели", sio.Student);
                        Errors.AddError(new ReportError(ReportErrorType.INVALIDDATA, s, sio.Student.ToDtoStudent(), DbErrorType.INFORMATION));
                    }
                }

                // Bands compare the integer value of the ClassType.
                if (verifyClass >= 1 && verifyClass <= 4)
                {
                    returnInfo.T15_3 += 1;
                }

                if (verifyClass >= 5 && verifyClass <= 9)
                {
                    returnInfo.T15_4 += 1;
                }
                if (verifyClass >= 10 && verifyClass <= 12)
                {
                    returnInfo.T15_5 += 1;
                }
            }
            return returnInfo;
        }



        /// <summary>
        /// Выдает список обучающихся
        /// поступивших на обучение в OU в текущем учебном году
        /// поступивших на обучение либо в первый класс
        /// либо в неначальную школу с последующим зачислением в первый класс
        /// </summary>
        /// <param name="year">Учебный год</param>
        /// <returns>Список учеников из класса, имеющих ссылку на приказ о выбытии</returns>
        private IList GetStudentsInClassWithOrderOut(StudyYear year)
        {
            // Returns StudentInClass rows of the given year that carry an OrderOut, in
            // normal-form, non-correction classes of this Ou; the join fetch loads each OrderOut
            // together with its row.
            IQuery query =
                session.CreateQuery(@"select sic 
from StudentInClass as sic join fetch sic.OrderOut
where sic.SchoolClass.StudyPlan.StudyYear=:studYear and sic.OrderOut is not null and 
sic.SchoolClass.StudyPlan.Ou.Id = :oucode and 
sic.SchoolClass.CorrectionType is null and 
sic.SchoolClass.EducationFormType = :eduForm");
            query.SetParameter("oucode", ou.Id);
            query.SetParameter("eduForm", EducationFormType.Normal);
            query.SetParameter("studYear", year);
            return query.List();
        }

        /// <summary>
        /// Every StudentInClass row of this Ou that covers ondate in classes of EducationFormType
        /// 0, with no filter on the plan's study year; FillT5 builds its rows from this list.
        /// </summary>
        private IList GetStudentsInClassNow()
        {
            IQuery query = session.CreateQuery(
                @"select sic from StudentInClass as sic where 
:now between sic.Period.BeginDate and sic.Period.EndDate and 
sic.SchoolClass.StudyPlan.Ou.Id = :oucode and sic.SchoolClass.EducationFormType=0");
            query.SetParameter("oucode", ou.Id);
            query.SetParameter("now", ondate);
            return query.List();
        }

        /// <summary>
        /// Loads the class's pupils at ondate again and counts those with Sex.Female.
        /// </summary>
        private int CountGirlsInClass(SchoolClass sc)
        {
            DateTime now = ondate;
            int count = 0;
            IList<Student> list = GetStudents(sc, now);
            foreach (Student student in list)
            {
                if (student.Person.Sex == Sex.Female)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the same list as GetOsh1CharsInFolderByInnerId, and also records a NOTFILLED
        /// error with the folder text when fewer than require values are filled; the list comes
        /// back either way.
        /// </summary>
        private IList<OuProperty> GetOsh1CharsInFolder(Ou o, OuPropertyFolder folderType, int require)
        {
            IList<OuProperty> props = GetOsh1CharsInFolderByInnerId(o, folderType);
            if (props.Count < require)
            {
                string sss = string.Format("Не заполнены данные для ОШ1: {0}", folders[folderType].Text);
                Errors.AddError(new ReportError(ReportErrorType.INVALIDDATA, sss, o.ToDto(), DbErrorType.NOTFILLED, folderType.ToString()));
            }


            return props;
        }
        /// <summary>
        /// The numbers passed are the minimum filled values each folder needs before an error is
        /// logged: 2, 2, 25, 5, 1 and 6. FillOuCharsT13 also assigns OuCharsT10, OuCharsT12 and
        /// OuCharsT8 as a side effect.
        /// </summary>
        private void FillCharacteristics()
        {
            data.OuCharsT16 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.StrokaOkrug, 2));
            data.OuCharsT3 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Row1, 2));
            data.OuCharsT4 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Stroka0401, 25));
            data.OuCharsT6 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Row63, 5));
            data.OuCharsT9 = ToDtoList(GetOsh1CharsInFolder(ou, OuPropertyFolder.Row43, 1));
            data.OuCharsT13 = FillOuCharsT13();

            data.OuCharsT14 = MakeT14Chars(GetOsh1CharsInFolder(ou, OuPropertyFolder.StrokaOU, 6));
            data.SelfGovernment = new OSH1HasSelfGovernment();


            data.SelfGovernment.TextSelfGovernment = GetUprInfo();
            data.SelfGovernment.HasPopSovet = GetPopSovet();
        }

        /// <summary>
        /// Builds fixed lists of value and label pairs from single Ou properties of this year, one
        /// DAO lookup per property, so row order and labels are set by the list literals below.
        /// Besides returning the T13 list it assigns data.OuCharsT10, data.OuCharsT12 and
        /// data.OuCharsT8.
        /// </summary>
        private IList<Osh1DtoOuProperty2> FillOuCharsT13()
        {
            // "да", если хотя бы одно из указанных свойств учреждения равно "да", иначе "нет"
            Func<OuPropertyType[], string, Osh1DtoOuProperty2> getPropOrElderGrade = delegate(OuPropertyType[] t, string s)
            {
                bool result = false;
                foreach (OuPropertyType type in t)
                {
                    OuProperty field = OuPropertyDao.GetForOuPropertyType(ou.Id, type, thisYear.Id);
                    // Only the exact text "да" counts as yes; any other text, other casing
                    // included, does not.
                    bool tempResult = field != null && !string.IsNullOrEmpty(field.OuData) && field.OuData == "да";
                    result = result || tempResult;
                }
                return new Osh1DtoOuProperty2(result ? "да" : "нет", s);
            };
            // "нет", если свойство t1 не заполнено или равно "нет", иначе значение свойства t2 (или "0")
            Func<OuPropertyType, OuPropertyType,  string, Osh1DtoOuProperty2> getPropData = delegate(OuPropertyType t1, OuPropertyType t2, string text)
            {
                OuProperty temp2 = OuPropertyDao.GetForOuPropertyType(ou.Id, t1, thisYear.Id);
                string result;
                // The "нет" test applies only when the property type's DataType is Available; for
                // other types any non-empty value leads on to reading t2.
                if (temp2 == null || string.IsNullOrEmpty(temp2.OuData) ||
                    (properties[t1].DataType == OuPropertyTypeDataType.Available && temp2.OuData == "нет"))
                {
                    result = "нет";
                }
                else
                {
                    OuProperty value = OuPropertyDao.GetForOuPropertyType(ou.Id, t2, thisYear.Id);
                    // When t1 and t2 are the same type, as for the internet rows below, the stored
                    // text of that property is returned as it stands.
                    result = value != null && !string.IsNullOrEmpty(value.OuData) ? value.OuData : "0";
                }
                return new Osh1DtoOuProperty2(result, text);
            };
            // "нет", если свойство не заполнено или равно "нет", иначе "да" при значении "да" или положительном
            Func<OuPropertyType, string, Osh1DtoOuProperty2> getPropByOuPropType = delegate(OuPropertyType t1, string text) 
            {
                OuProperty temp2 = OuPropertyDao.GetForOuPropertyType(ou.Id, t1, thisYear.Id);
                // Apart from "да", any non-empty value is parsed with int.Parse and gives "да"
                // when positive; non-numeric text throws FormatException.
                string result = temp2 == null || string.IsNullOrEmpty(temp2.OuData) || 
                    (properties[t1].DataType == OuPropertyTypeDataType.Available && temp2.OuData == "нет") ? 
                    "нет" : (temp2.OuData == "да" || !string.IsNullOrEmpty(temp2.OuData) && int.Parse(temp2.OuData) > 0 ? "да" : "нет");
                return new Osh1DtoOuProperty2(result, text);
            };

            // Явно получаем OuProperty по типу property и ou.Id
            Func<OuPropertyType, string, string, Osh1DtoOuProperty2> getProp = delegate(OuPropertyType t, string s, string d)
            {
                OuProperty curProp = OuPropertyDao.GetForOuPropertyType(ou.Id, t, thisYear.Id);
                // A missing property gives the default d; a present property returns OuData as
                // stored, even when empty.
                string result = curProp == null ? d : curProp.OuData;
                return new Osh1DtoOuProperty2(result, s);
            };

            var props = new List<Osh1DtoOuProperty2>
            {
                //T13 
                #region T13
                getProp(OuPropertyType.LanguageEduArea15Meter, "Общая площадь всех помещений (м2)", "0"),
                getProp(OuPropertyType.Classrooms, "Количество классных комнат (включая учебные кабинеты и лаборатории) (ед.)", "0"),
                getProp(OuPropertyType.ClassroomArea, "Их площадь (м2)", "0"),
                getProp(OuPropertyType.NumberWorkshops, "Количество учебно-производственных и учебных мастерских, используемых для обучающихся 8-11 (12) классов (ед.)", "0"),
                getProp(OuPropertyType.NumberLearningWorkshops, "в том числе учебно-производственных мастерских (ед.)", "0"),
                getProp(OuPropertyType.CarsCount, "Количество действующих автомобилей (для учебных целей) (ед.)", "0"),
                getProp(OuPropertyType.TractorsCount, "Количество действующих тракторов (для учебных целей) (ед.)", "0"),
                getPropData(OuPropertyType.GymExist, OuPropertyType.GymArea, "Площадь физкультурного зала в м2 (при отсутствии зала написать \"нет\")"),
                getProp(OuPropertyType.SwimmingPool, "Имеется ли плавательный бассейн (да, нет)", "нет"), 
                getProp(OuPropertyType.MuseumExist, "Имеется ли музей (да, нет)", "нет"),
                getPropData(OuPropertyType.SchoolEducationalSiteExist, OuPropertyType.SchoolEducationalSiteArea, "Размер учебно-опытного участка в гектарах (при отсутствии написать \"нет\")(га)"),
                getPropOrElderGrade(new[]{OuPropertyType.CanteenOrSnackBar, OuPropertyType.SStage10Class}, "Имеется ли столовая или буфет с горячим питанием для обучающихся в общеобразовательном учреждении (да, нет)"),
                getProp(OuPropertyType.FullPensions, "Численность обучающихся, пользующихся горячим питанием (чел.)", "0"),
                getProp(OuPropertyType.NumberOfCollegePupils, "Численность обучающихся, имеющих льготное обеспечение горячим питанием (чел)", "0"),
                getProp(OuPropertyType.SeatsInCanteen, "Число посадочных мест в столовой или буфете общеобразовательного учреждения (мест)", "0"),
                getProp(OuPropertyType.SeatsInAdaptedCanteen, "в том числе в приспособленном помещении", "0"),
                getPropData(OuPropertyType.AgriculturalGardenExist, OuPropertyType.AgriculturalGardenArea, "Размер подсобного сельского хозяйства в гектарах (при отсутствии написать \"нет\") (га)"),
                getProp(OuPropertyType.NeedRepair, "Техническое состояние общеобразовательного учреждения: требует ли капитального ремонта (да, нет)", "нет"),
                getProp(OuPropertyType.Danger, "находится ли в аварийном состоянии (да, нет)", "нет"),
                getProp(OuPropertyType.AllImprovement, "имеют все виды благоустройства (да, нет)", "нет"),
                getProp(OuPropertyType.WaterMainExist, "Наличие: водопровода (да, нет)", "нет"),
                getProp(OuPropertyType.HeatingExist, "центрального отопления (да, нет)", "нет"),
                getProp(OuPropertyType.SewerageExist, "канализации (да, нет)", "нет"),
                getProp(OuPropertyType.AmountOfAutotransport, "Количество автотранспортных средств, предназначенных для перевозки учащихся (ед)", "0"),
                getProp(OuPropertyType.NumberOfPassengerSeats, "в них пассажирских мест (мест)", "0"),
                getProp(OuPropertyType.NumberComputerRooms, "Количество кабинетов основ информатики и вычислительной техники (ед)", "0"),
                getProp(OuPropertyType.OsAndNetWorkPlaces, "в них рабочих мест с ЭВМ (мест)", "0"),
                getProp(OuPropertyType.PersonalComputersCount, "Количество персональных ЭВМ (ед)", "0"),
                getProp(OuPropertyType.NewComputersCount, "из них (из стр. 28):приобретенные за два последних отчетных периода", "0"),
                getProp(OuPropertyType.EducationalComputersCount, "используются в учебных целях ", "0"),
                getProp(OuPropertyType.LanComputersCount, "Количество персональных ЭВМ в составе локальных вычислительных сетей (из стр. 28) (ед)", "0"),
                getPropData(OuPropertyType.IsOsAndInternetUse, OuPropertyType.IsOsAndInternetUse, "Наличие подключения к сети Интернет (да, нет)"),
                getPropData(OuPropertyType.InternetUseModem, OuPropertyType.InternetUseModem, "Тип подключения к сети Интернет:модем (да, нет)"),
                getPropData(OuPropertyType.InternetUseSubscriberLine, OuPropertyType.InternetUseSubscriberLine, "выделенная линия (да, нет)"),
                getPropData(OuPropertyType.InternetUseSatellite, OuPropertyType.InternetUseSatellite, "спутниковое (да, нет)"),
                getPropData(OuPropertyType.Internet128Kbits, OuPropertyType.Internet128Kbits, "Скорость подключения к сети Интернет не менее 128 кбит/с (да, нет)"),
                getProp(OuPropertyType.AverageMonthlyTraffic, "Среднемесячный объем потребляемого трафика (Мбайт)", "0"),
                getProp(OuPropertyType.InternetConnectedCount, "Количество персональных ЭВМ, подключенных к сети Интернет (из стр. 28) (ед)", "0"),
                getProp(OuPropertyType.SupportNetInteractionWithExUsers, "Наличие в учреждении адреса электронной почты (да, нет)", "нет"),
                #endregion
            };
            
            // Built here because it uses the same local lookup delegates; assigned straight to
            // data rather than returned.
            data.OuCharsT10 = new List<Osh1DtoOuProperty2>
            {
                //T10
                #region T10
                getProp(OuPropertyType.Num3810_DoesSchoolHaveLogopedPost, "Имеется ли в учреждении логопедический пункт (да, нет)", "нет"),
                getProp(OuPropertyType.Num3810_NumOfPupilsInLogopedPost, "Численность обучающихся в учреждении, занимающихся в логопедическом пункте(чел)", "0"),
                getProp(OuPropertyType.Num3810_NumOfPupilsInSchoolWhoAreCorrectSpeechDeffects, "Численность обучающихся в учреждении, посещающих занятия в логопедических пунктах, организованных в других образовательных учреждениях (чел)", "0")
                #endregion
            };

            data.OuCharsT12 = new List<Osh1DtoOuProperty2>
            {
                //T12
                getPropByOuPropType(OuPropertyType.IsSchoolPaysAdditionalEducationalServices, "Предоставляет ли учреждение, реализующее программы общего образования, платные дополнительные образовательные услуги(да, нет)"),
                getProp(OuPropertyType.NumberOfPupilsWhoArePayingForAdditionalEducationalServices, "Численность обучающихся данного учреждения, пользующихся платными дополнительными образовательными услугами (чел)", "0")
            };

            data.OuCharsT8 = new List<Osh1DtoOuProperty2>
            {
                //T8
                getProp(OuPropertyType.NumberOfAfterSchoolGroups, "Колличество групп продленного дня (ед)", "0"),
                getProp(OuPropertyType.NumberOfAfterSchoolGroupsForYoungerThan5_6, "в том числе для обучающихся 1-3(4) классов (ед)", "0"),
                getProp(OuPropertyType.NumberOfStudentsInAfterSchoolGroup, "Число обучающихся в группах продленного дня (чел)", "0"),
                getProp(OuPropertyType.NumberOfStudentsInAfterSchoolGroupsYoungerThan5_6, "в том числе обучающихся 1-3(4) классов (чел)", "0"),
                getProp(OuPropertyType.SchoolHas_Books_Broshures_Magazines, "Число книг (включая школьные учебники), брошюр, журналов (ед)", "0"),
                getProp(OuPropertyType.SchoolHas_SchoolTextBooks, "в том числе школьных учебников", "0")
            };
            return props;
        }

        /// <summary>
        /// Converts each property through ToDto, keeping the list order.
        /// </summary>
        private List<DtoOuProperty> ToDtoList(IList<OuProperty> list)
        {
            return list.Select(t => ToDto(t)).ToList();
        }

        private DtoOuProperty ToDto(OuProperty prop)
        {
            // A null entry maps to null; otherwise the type's dictionary entry supplies folder,
            // data type and text.
            if (prop == null) return null;
            var tt = properties[prop.OuPropertyType];

            return new DtoOuProperty(
                tt.Folder,
                tt,
                tt.DataType,
                prop.Id,
                prop.OuData,
                tt.Text);
        }

        /// <summary>
        /// Lays out six fixed rows, indexed 0 to 5 through the four maps, each property filling one
        /// cell of its row. Cells with no matching property stay null, and the row number in T14_2
        /// is set only when the type from mapT14_1 is present. Example: a LicenceCountStOtdelFilial
        /// value goes to T14_4 of row 1.
        /// </summary>
        private IList<OSH1T14Info> MakeT14Chars(IList<OuProperty> characteristics)
        {
            var T14List = new List<OSH1T14Info>();
            var T14_1 = new string[6];
            var T14_2 = new string[6];
            var T14_3 = new string[6];
            var T14_4 = new string[6];
            var T14_5 = new string[6];
            var T14_6 = new string[6];

            IDictionary<OuPropertyType, int> mapT14_1 = new Dictionary<OuPropertyType, int>
                                                       {
                                                           {OuPropertyType.StOtdel, 0},
                                                           {OuPropertyType.StOtdelFilial, 1},
                                                           {OuPropertyType.StOtdelDetSad, 2},
                                                           {OuPropertyType.StOtdelInternat, 3},
                                                           {OuPropertyType.StOtdelDopObr, 4},
                                                           {OuPropertyType.StOtdelSanatorium, 5}
                                                       };
            IDictionary<OuPropertyType, int> mapT14_3 = new Dictionary<OuPropertyType, int>
                                                     {
                                                         {OuPropertyType.LicenceCountStOtdel, 0},
                                                         {OuPropertyType.LicenceCountStOtdelFilial, 1},
                                                         {OuPropertyType.LicenceCountStOtdelDetSad, 2},
                                                         {OuPropertyType.LicenceCountStOtdelInternat, 3},
                                                         {OuPropertyType.LicenceCountStOtdelDopObr, 4},
                                                         {OuPropertyType.LicenceCountStOtdelSanatorium, 5}
                                                     };
            IDictionary<OuPropertyType, int> mapT14_4 = new Dictionary<OuPropertyType, int>
                                                     {
                                                         {OuPropertyType.LicenceDateStOtdel, 0},
                                                         {OuPropertyType.LicenceDateStOtdelFilial, 1},
                                                         {OuPropertyType.LicenceDateStOtdelDetSad, 2},
                                                         {OuPropertyType.LicenceDateStOtdelInternat, 3},
                                                         {OuPropertyType.LicenceDateStOtdelDopObr, 4},
                                                         {OuPropertyType.LicenceDateStOtdelSanatorium, 5}
                                                     };
            IDictionary<OuPropertyType, int> mapT14_5 = new Dictionary<OuPropertyType, int>
                                                      {
                                                          {OuPropertyType.AccreditationCountStOtdel, 0},
                                                          {OuPropertyType.AccreditationCountStOtdelFilial, 1},
                                                          {OuPropertyType.AccreditationCountStOtdelDetSad, 2},
                                                          {OuPropertyType.AccreditationCountStOtdelInternat, 3},
                                                          {OuPropertyType.AccreditationCountStOtdelDopObr, 4},
                                                          {OuPropertyType.AccreditationCountStOtdelSanatorium, 5}
                                                      };

            foreach (OuProperty t14Char in characteristics)
            {
                if (mapT14_1.Keys.Contains(t14Char.OuPropertyType))
                {
                    int idx = mapT14_1[t14Char.OuPropertyType];
                    T14_1[idx] = properties[t14Char.OuPropertyType].Text;
                    T14_2[idx] = (idx + 1).ToString();
                    T14_3[idx] = t14Char.OuData;
                }
                if (mapT14_3.Keys.Contains(t14Char.OuPropertyType))
                {
                    int idx = mapT14_3[t14Char.OuPropertyType];
                    T14_4[idx] = t14Char.OuData;
                }
                if (mapT14_4.Keys.Contains(t14Char.OuPropertyType))
                {
                    int idx = mapT14_4[t14Char.OuPropertyType];
                    T14_5[idx] = t14Char.OuData;
                }
                if (mapT14_5.Keys.Contains(t14Char.OuPropertyType))
                {
                    int idx = mapT14_5[t14Char.OuPropertyType];
                    T14_6[idx] = t14Char.OuData;
                }
            }
            for (int i = 0; i <= 5; i++)
            {
                T14List.Add(new OSH1T14Info
                {
                    T14_1 = T14_1[i],
                    T14_2 = T14_2[i],
                    T14_3 = T14_3[i],
                    T14_4 = T14_4[i],
                    T14_5 = T14_5[i],
                    T14_6 = T14_6[i]
                });
            }
            return T14List;
        }
        


        /// <summary>
        /// Classes of this Ou and year taught in the given language, without a CorrectionType and
        /// with EducationFormType 0.
        /// </summary>
        private IList GetClassesByStudyLang(LanguageType studyLang)
        {
            IQuery query =
                session.CreateQuery(
                    "from SchoolClass sc where sc.Language=:lang and sc.StudyPlan.StudyYear=:year and sc.StudyPlan.Ou.Id=:oucode and sc.CorrectionType is null and sc.EducationFormType=0");
            query.SetParameter("lang", studyLang);
            query.SetParameter("oucode", ou.Id);
            query.SetParameter("year", thisYear);
            return query.List();
        }


        /// <summary>
        /// Every LessonsInGroup link for the subject in this Ou and year, of any lesson type, in
        /// non-correction classes of EducationFormType 0; FillT1 splits them by LessonType.
        /// </summary>
        private IList GetGroupsBySubjectLang(long subjectLangId)
        {
            IQuery query = session.CreateQuery(
                @"from LessonsInGroup lg 
where (lg.Lesson.Subject.Id = :sl) and (lg.Group.SchoolClass.StudyPlan.StudyYear=:year) and 
(lg.Group.SchoolClass.StudyPlan.Ou.Id=:oucode) and (lg.Group.SchoolClass.CorrectionType is null) and 
(lg.Group.SchoolClass.EducationFormType=0)");
            query.SetParameter("sl", subjectLangId);
            query.SetParameter("oucode", ou.Id);
            query.SetParameter("year", thisYear);
            return query.List();
        }

        /// <summary>
        /// All ClassComplect records of the Ou's plans for the given year, with no filter on
        /// correction or education form.
        /// </summary>
        private IList GetClassComplectByYear(StudyYear year)
        {
            IQuery query = session.CreateQuery(
                @"from ClassComplect cc 
where (cc.StudyPlan.StudyYear = :year) and (cc.StudyPlan.Ou.Id=:oucode)");
            query.SetParameter("oucode", ou.Id);
            query.SetParameter("year", year);
            return query.List();
        }


        /// <summary>
        /// Languages whose IsForeign flag is 0, across the whole dictionary; FillT1 walks them in
        /// query order, which decides which two can get rows.
        /// </summary>
        private IList GetRFLangs()
        {
            IQuery query = session.CreateQuery("from LanguageType lt where lt.IsForeign=0");
            return query.List();
        }

        /// <summary>
        /// Every subject of the Language group; FillT1 narrows them to this Ou through
        /// GetGroupsBySubjectLang.
        /// </summary>
        private IList GetSubjRFLangs()
        {
            IQuery query = session.CreateQuery("from Subject sj where sj.GroupSubject = :param ");

            query.SetParameter("param", GroupSubject.Language);
            return query.List();
        }


        /// <summary>
        /// Returns the target class type from a TrialMoveToNextClassOrder or a
        /// MoveToNextClassOrder, tested in that order, and null for any other order type.
        /// </summary>
        private static ClassType? GetNextClassFromOrder(BaseOrder ord)
        {
            var tmcOrder = ord as TrialMoveToNextClassOrder;
            if (tmcOrder != null)
            {
                return tmcOrder.DestinantionClassType;
            }
            var mcOrder = ord as MoveToNextClassOrder;
            if (mcOrder != null)
            {
                return mcOrder.NewClassType;
            }
            return null;
        }

        /// <summary>
        /// All classes of the Ou's plans for the year, before any filter; Calculate keeps only the
        /// Normal ones.
        /// </summary>
        private IList<SchoolClass> GetClassesByStudyYear(Ou o, StudyYear year)
        {
            return session.CreateQuery("from SchoolClass sc where sc.StudyPlan.StudyYear = :year and sc.StudyPlan.Ou=:ou")
                .SetParameter("year", year)
                .SetParameter("ou", o)
                .List<SchoolClass>();
        }

        /// <summary>
        /// Finds the year whose YearNumber is one less; null when none exists, and UniqueResult
        /// throws if several match.
        /// </summary>
        public StudyYear FindPreviousYear(StudyYear year)
        {
            return session
                .CreateQuery("from StudyYear y where y.YearNumber = :prev")
                .SetParameter("prev", year.YearNumber - 1)
                .UniqueResult<StudyYear>();
        }

        /// <summary>
        /// Finds the StudentInClass row closed by the pupil's OrderOut and returns its ClassType,
        /// or null when there is none.
        /// </summary>
        private ClassType? GetOutClassType(StudentInOu sio)
        {
            var t = session.CreateQuery("from StudentInClass sic where sic.OrderOut.Id = :orderOut and sic.Student.Id=:studentId")
               .SetParameter("orderOut", sio.OrderOut.Id)
               .SetParameter("studentId", sio.Student.Id)
               .UniqueResult<StudentInClass>();

            return (t == null) ? (ClassType?) null : t.ClassType;

        }

        /// <summary>
        /// Берем текущий(или же предыдущий) класс на конец периода нахождения ученика на обучении
        /// </summary>
        /// <param name="student"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        private SchoolClass GetClass(Student student, DateTime date)
        {
            // Class of the pupil at the date, skipping StudentInClass rows without a class;
            // GetOsh1T15ByReason calls it with the leave order date.
            return session.CreateQuery(
                @"select sic.SchoolClass from StudentInClass sic where sic.Student=:st and 
:now between sic.Period.BeginDate and sic.Period.EndDate and sic.SchoolClass is not null")
                .SetParameter("st", student)
                .SetParameter("now", date)
                .UniqueResult<SchoolClass>();
        }



        /// <summary>
        /// Gives "Да" when any control form in the Ou's Passport has a trimmed ControlType other
        /// than "-" and SelfGovernmentType Ttyuou, otherwise "Нет".
        /// </summary>
        private string GetUprInfo()
        {
            string uprInfo = "Нет";
            foreach (OuControlForm ouControlForm in ou.Passport.ControlForms.Values)
            {
                if (ouControlForm.ControlType.Trim() != "-" && ouControlForm.SelfGovernmentType == SelfGovernmentType.Ttyuou)
                {
                    uprInfo = "Да";
                }
            }

            return uprInfo;
        }

        /// <summary>
        /// Maps the Passport's HasPopSovet flag to "Да" or "Нет".
        /// </summary>
        private string GetPopSovet()
        {
            string popSovet = "Нет";
            if (ou.Passport.HasPopSovet)
            {
                popSovet = "Да";
            }
            return popSovet;
        }

        /// <summary>
        /// Reference moment for every at-date count: 6 September of thisYear.YearNumber at
        /// 00:00:01. Recomputed on each read, so it follows thisYear and throws while thisYear is
        /// null.
        /// </summary>
        private DateTime ondate
        {
            get { return new DateTime(thisYear.YearNumber, 09, 6, 00, 00, 1); }
        }


        /// <summary>
        /// Type.ToString gives the full type name, which is formatted in as the HQL entity name;
        /// rows come back ordered by InnerId.
        /// </summary>
        public IList GetDictionaryTypeValues(Type dictionaryType)
        {
            return session.CreateQuery(string.Format("from {0} t order by t.InnerId", dictionaryType)).List();
        }

        /// <summary>
        /// Only the first Ou in the list is reported on, and an empty list makes First throw
        /// InvalidOperationException. The two dictionaries are loaded before Calculate because its
        /// sections index them.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            properties = DictionaryService.GetEnum<OuPropertyType, OuPropertyTypeEx>();
            folders = DictionaryService.GetEnum<OuPropertyFolder, OuPropertyFolderEx>();

            DtoReport result = Calculate(notVerifiedOuList.First(), year);
            return result;
        }
    }
}
