/*
 * Builds the SV1 statistical report over a set of Ou records for one study year, centred on
 * evening schools and on evening classes in day schools. DoGenerate first drops each Ou whose
 * passport is not filled. It loads the school classes of each remaining Ou for the year into the
 * shared classesInOu map and keeps those Ou records in ouList. The table methods read these
 * fields, so DoGenerate must set them first; they add student counts and Ou property values onto
 * line objects of the result, and data problems go into result.Errors rather than stopping the
 * run. Sum merges several generated reports into one by adding totals and the corresponding lines
 * index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.Sv1;
using Contracts.DTO.Reports.Sv1.Table3;
using Contracts.DTO.Reports.Xsd;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Services.Interfaces;
using NHibernate;
using StudentInClass = DB.Objects.StudentInClass;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator : ReportGenerator
    {
        #region Dependencies

        /// <summary>
        /// Dependencies are set from outside through the public setters, and only this class can
        /// read them through the private getters; each must be set before DoGenerate, or the first
        /// call on it fails with a null reference.
        /// </summary>
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IWorkerDao WorkerDao { private get; set; }
        public IDictionaryService DictionaryService { private get; set; }
        public IOuPropertyDao OuPropertyDao { private get; set; }
        public IOrderDao OrderDao { private get; set; }
        public IStudentInOuDao StudentInOuDao { private get; set; }
        public IStudentToOrderDao StudentToOrderDao { private get; set; }
        public ISchoolClassDao SchoolClassDao { private get; set; }
        public IStudentDao StudentDao { private get; set; }
        public IConverterService ConverterService { private get; set; }
        private readonly IDictionary<string, IList<ClassType>> table3LinesToClassTypes = new Dictionary<string, IList<ClassType>>
                                                                                             {
                                                                                                 {
                                                                                                     "01",
                                                                                                     new List<ClassType>
                                                                                                         {
                                                                                                             ClassType.One,
                                                                                                             ClassType.Two,
                                                                                                             ClassType.Three,
                                                                                                             ClassType.Four
                                                                                                         }
                                                                                                     },
                                                                                                 {
                                                                                                     "02",
                                                                                                     new List<ClassType>
                                                                                                         {
                                                                                                             ClassType.Five,
                                                                                                             ClassType.Six,
                                                                                                             ClassType.Seven,
                                                                                                             ClassType.Eight
                                                                                                         }
                                                                                                     },
                                                                                                 {
                                                                                                     "03",
                                                                                                     new List<ClassType>
                                                                                                         {
                                                                                                             ClassType.Nine
                                                                                                         }
                                                                                                     },
                                                                                                 {
                                                                                                     "04",
                                                                                                     new List<ClassType>
                                                                                                         {
                                                                                                             ClassType.Ten
                                                                                                         }
                                                                                                     },
                                                                                                 {
                                                                                                     "05",
                                                                                                     new List<ClassType>
                                                                                                         {
                                                                                                             ClassType.Eleven,
                                                                                                             ClassType.Twelve
                                                                                                         }
                                                                                                     },
                                                                                                 {
                                                                                                     "06",
                                                                                                     new List<ClassType>()
                                                                                              },
                                                                                                 {
                                                                                                     "07",
                                                                                                     new List<ClassType>()
                                                                                              },
                                                                                                 {
                                                                                                     "08",
                                                                                                     new List<ClassType>()
                                                                                              }
                                                                                             };

        #endregion

        /// <summary>
        /// A report is returned even when no Ou qualifies; it then holds only StudyYear, PrevYear,
        /// empty table containers and the collected errors.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            // Language types are keyed by their Text because FillTable5 looks up a class's
            // language by its text; ToDictionary throws if two types share the same text.
            langTypes = DictionaryService.GetStrings<LanguageType>().ToDictionary(t => t.Text);
            // PrevYear is the year whose number is one less; when there is no such year, the
            // null-conditional leaves it null and FillTable4 skips Table4.
            var result = new SV1Data
                             {
                                 StudyYear = year.ToDto(),
                                 PrevYear = StudyYearDao.GetYearForNumber(year.YearNumber - 1)?.ToDto(),
                                 Table1 = new SV1Table1Data(),
                                 Table2 = new List<Sv1Table2Line>(),
                                 Table3 = new Sv1Table3Data(),
                                 Table4 = new Sv1Table4(),
                                 Table5 = new List<Sv1Table5Line>(),
                                 Table6 = new Sv1Table6Data(),
                                 Table7 = new Sv1Table7Data(),
                                 Table8 = new List<Sv1Table8Line>(),
                                 Table9 = new List<Sv1Table9Line>()
                             };
            // Both shared fields are rebuilt on each call, so data from an earlier DoGenerate on
            // the same instance does not carry into this report.
            ouList = new List<Ou>();
            classesInOu = new Dictionary<Ou, IList<SchoolClass>>();
            foreach (var ou in notVerifiedOuList)
            {
                // An Ou without a filled passport is reported as an error and skipped entirely, so
                // it has no entry in classesInOu and appears in no table.
                if (!ou.IsPassportFilled())
                {
                    var errorMes = string.Format("ОУ '{0}' - не задан тип или вид ОУ, ОУ исключено из отчета", ou.OuShortName);
                    result.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, ou.ToDto(), DbErrorType.SchoolTypeNotFilled));
                    continue;
                }
                // The positional parameters bind the Ou id and the report year id, so the query
                // returns the classes of every study plan this Ou has in that year. Add throws if
                // the same Ou appears twice in the input list.
                classesInOu.Add(ou, session.CreateQuery("from SchoolClass cl where cl.StudyPlan.Ou.Id = ? and cl.StudyPlan.StudyYear.Id = ?")
                    .SetParameter(0, ou.Id)
                    .SetParameter(1, result.StudyYear.Id)
                    .List<SchoolClass>());
                ouList.Add(ou);
            }
            // No Ou passed the passport check, so the tables stay empty.
            if (ouList.Count == 0)
                return result;
            // The tables are filled in this fixed sequence on the same result object; the loops
            // read ouList and classesInOu, which are now complete.
            this.FillTable1And2(result, year);
            this.FillTable3(result);
            this.FillTable4(result);
            this.FillTable5(result, year);
            this.FillTable6(result, year);
            this.FillTable7(result);
            this.FillTable8(result);
            this.FillTable9(result);
            return result;
        }

        #region Tables

        #region Tables1and2

        /// <summary>
        /// The calculator gets the shared classesInOu map and three DAOs and counts at the year's
        /// GosReportDate. For each Ou, StartNewLine is called first and then AddCurrentToLine adds
        /// that Ou's figures to each line chosen for it. Part2 ends up with three lines: Line16,
        /// Line17 and the total from CreateTotalLine.
        /// </summary>
        private void FillTable1And2(SV1Data result, StudyYear studyYear)
        {
            var part1Lines = new List<Sv1Table1Line>();
            result.Table1.Part2 = new List<Sv1Table1Line>();
            var calculator = new Table1And2Calculator(studyYear.GosReportDate, result.StudyYear.Id)
            {
                SchoolClasses = classesInOu,
                StudentInClassDao = StudentInClassDao,
                WorkerDao = WorkerDao,
                OuPropertyDao = OuPropertyDao
            };
            part1Lines.AddRange(calculator.Table1Part1Lines);
            result.Table1.Part1 = part1Lines;

            result.Table1.Part2.Add(calculator.Line16);
            result.Table1.Part2.Add(calculator.Line17);
            // Reset to zero, then raised only for an Ou that the calculator marks as added in this
            // loop.
            result.Table1.TeachersForYouth = 0;
            foreach (var ou in ouList)
            {
                // StartNewLine must precede the AddCurrentToLine calls for this Ou, since those
                // calls add the figures of the Ou started here.
                calculator.StartNewLine(ou);
                // Correction schools go to part 1 index 12. The evening branch below requires
                // !IsCorrectionSchool, so an Ou that is both goes only to index 12 from these two
                // branches.
                if (ou.IsCorrectionSchool)
                    calculator.AddCurrentToLine(calculator.Table1Part1Lines[12]);
                if (!ou.IsCorrectionSchool && ou.IsEveningSchool)
                {
                    // Non-correction evening schools go to index 0 and then to the lines chosen by
                    // teaching form and deviation classes; AdjustTable1Lines69 runs after that
                    // selection.
                    calculator.AddCurrentToLine(calculator.Table1Part1Lines[0]);
                    FillTable1Lines0105And1012(result, calculator.Table1Part1Lines, ou, calculator);
                    calculator.AdjustTable1Lines69();
                }
                // This runs for every Ou, so Table2 also receives evening-class counts from
                // schools that are neither correction nor evening. The returned flag is used only
                // when LineWasAdded is false.
                bool isLine16 = IsLine16AndAddToTable2(result, ou, calculator, studyYear);
                // An Ou already placed in part 1 goes to index 13, and also to index 14 when its
                // passport is not city. Otherwise an Ou with consultancy points or evening classes
                // goes to Line16 and, if not city, to Line17. Example: a non-city Ou with
                // LineWasAdded false and one evening class is added to Line16 and Line17.
                if (calculator.LineWasAdded)
                {
                    calculator.AddCurrentToLine(calculator.Table1Part1Lines[13]);
                    if (!ou.Passport.IsCity)
                        calculator.AddCurrentToLine(calculator.Table1Part1Lines[14]);
                }
                else if (isLine16)
                {
                    calculator.AddCurrentToLine(calculator.Line16);
                    if (!ou.Passport.IsCity)
                        calculator.AddCurrentToLine(calculator.Line17);
                }

                // Teacher numbers come from the Ou property for the report year, and a missing
                // property adds 0.
                if (calculator.LineWasAdded)
                    result.Table1.TeachersForYouth += GetPropertyAsInt(ou.Id, OuPropertyType.TeachersForYouthGroups, result.StudyYear.Id);
            }
            // The total line is created after the loop so that it covers every Ou. The Table2
            // lines are the calculator's own, filled by IsLine16AndAddToTable2 through
            // Table2Lines.
            result.Table1.Part2.Add(calculator.CreateTotalLine());
            foreach (var line in calculator.Table2Lines)
                result.Table2.Add(line);
        }

        private void FillTable1Lines0105And1012(SV1Data result, Sv1Table1Line[] lines, Ou ou, Table1And2Calculator calculator)
        {
            var table3SchoolData = DetermineTeachingFormAndDeviationClasses(result, ou);
            if (table3SchoolData.TeachesInternally && !table3SchoolData.TeachesByCorrespondence)
                calculator.AddCurrentToLine(lines[1]);
            if (table3SchoolData.TeachesInternally && table3SchoolData.TeachesByCorrespondence)
                calculator.AddCurrentToLine(lines[2]);
            if (table3SchoolData.TeachesByCorrespondence && !table3SchoolData.TeachesInternally)
                calculator.AddCurrentToLine(lines[3]);

            if (table3SchoolData.TeachesBlind || table3SchoolData.TeachesDeaf)
                calculator.AddCurrentToLine(lines[9]);
            if (table3SchoolData.TeachesDeaf)
                calculator.AddCurrentToLine(lines[10]);
            if (table3SchoolData.TeachesBlind)
                calculator.AddCurrentToLine(lines[11]);
        }

        /// <returns>возвращает признак, нужно ли заполнять 16 строку</returns>
        private bool IsLine16AndAddToTable2(SV1Data result, Ou ou, Table1And2Calculator calculator, StudyYear studyyear)
        {
            var eveningGymnasium = calculator.Table2Lines[0];
            var eveningGymnasiumMed = calculator.Table2Lines[1];
            var eveningCorrection = calculator.Table2Lines[2];
            bool isEveningSchool = ou.IsEveningSchool;
            // True from the start when the calculator reports consultancy points for the current
            // Ou, and set to true as soon as an evening class is found.
            bool hasConsultancy = calculator.CurrentConsultancy > 0;
            int gymnasiumStudents = 0;
            int gymnasiumMedStudents = 0;
            int correctionStudents = 0;
            bool hasEvningClasses = false;
            foreach (var schoolClass in classesInOu[ou])
            {
                // Counted at GosReportDate, the date the calculator also uses, so Table1 and
                // Table2 describe the same moment; Table3 counts at the year's BeginDate instead.
                int studentsCount = StudentInClassDao.GetCountStudentsInClass(schoolClass.Id, studyyear.GosReportDate);
                if (schoolClass.IsEveningClass())
                {
                    hasEvningClasses = true;
                    hasConsultancy = true;
                }
                if (isEveningSchool || schoolClass.IsEveningClass())
                {
                    if (schoolClass.Smena == SmenaType.OneFirst || schoolClass.Smena == SmenaType.OneSecond)
                        gymnasiumStudents += studentsCount;
                    if (schoolClass.Smena == SmenaType.Evening)
                        gymnasiumMedStudents += studentsCount;
                    if (schoolClass.Smena == SmenaType.Correctional)
                        correctionStudents += studentsCount;
                }
            }

            // всякие проверки если это не вечкрнняя школа
            if (!hasConsultancy && !hasEvningClasses && !isEveningSchool && calculator.CurrentConsultancy > 0)
            {
                var errorMes = string.Format("ОУ '{0}' - не является вечерним, отсутствуют вечерние классы, но указано что имеет учебно-консультационные пункты. ОУ ограниченно включено во отчет", ou.OuShortName);
                result.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, ou.ToDto(), DbErrorType.EveningNotRealEvening));
                hasConsultancy = true;
            }
            // Counts reach Table2 only for evening schools or for schools with consultancy points
            // or evening classes. The return value is the consultancy flag alone, and
            // FillTable1And2 uses it to choose Line16.
            if (hasConsultancy || isEveningSchool)
            {
                eveningGymnasium.Students += gymnasiumStudents;
                eveningGymnasiumMed.Students += gymnasiumMedStudents;
                eveningCorrection.Students += correctionStudents;
            }
            return hasConsultancy;
        }

        #endregion

        /// <summary>
        /// Scans the classes of one evening school and ORs four flags across them. The loop stops
        /// as soon as all four flags are set, so the classes after that point are not checked and a
        /// day-form class among them is not reported. Only FillTable1Lines0105And1012 calls this,
        /// and only for non-correction evening schools.
        /// </summary>
        private SchoolData DetermineTeachingFormAndDeviationClasses(SV1Data report, Ou ou)
        {
            var result = new SchoolData();
            foreach (var schoolClass in classesInOu[ou])
            {
                // только для вечерних школ!!!
                if (schoolClass.EducationFormType == EducationFormType.Normal)
                {
                    // A Normal-form class is reported but stays in the scan; Normal sets neither
                    // TeachesInternally nor TeachesByCorrespondence.
                    var errorMes = string.Format("ОУ '{0}', класс '{1}' - класс с дневной формой обучения в вечерней школе", ou.OuShortName, schoolClass);
                    report.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, schoolClass.ToDtoSchoolClass(), DbErrorType.EveningClassWithNormalForm));
                }
                result.TeachesInternally =
                    result.TeachesInternally || schoolClass.EducationFormType == EducationFormType.Internal ||
                    schoolClass.EducationFormType == EducationFormType.BothCorresAndInternal;
                result.TeachesByCorrespondence =
                    result.TeachesByCorrespondence ||
                    schoolClass.EducationFormType == EducationFormType.Correspondence ||
                    schoolClass.EducationFormType == EducationFormType.BothCorresAndInternal;
                result.TeachesDeaf = result.TeachesDeaf || schoolClass.CorrectionType == CorrectionClassType.DeafMute;
                result.TeachesBlind = result.TeachesBlind || schoolClass.CorrectionType == CorrectionClassType.Blind;
                if (result.TeachesByCorrespondence && result.TeachesInternally && result.TeachesDeaf && result.TeachesBlind)
                    break;
            }
            //если ни разу не присвоили TeachesInternally или TeachesByCorrespondence то можно выводить ошибку
            if (!result.TeachesByCorrespondence && !result.TeachesInternally)
            {
                var errorMes = string.Format("вечернее ОУ '{0}' - нет ни одного вечернего класса", ou.OuShortName);
                report.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, ou.ToDto(), DbErrorType.EveningWithNoEveningClasses));
            }
            return result;
        }

        #region Table3

        private void FillTable3(SV1Data result)
        {
            result.Table3.Lines = new List<Sv1Table3Line>
                                      {
                                          new Sv1Table3Line("01", "1-4 классы"),
                                          new Sv1Table3Line("02", "5-8 классы"),
                                          new Sv1Table3Line("03", "9 класс"),
                                          new Sv1Table3Line("04", "10 класс", Sv1Table3LineType.Ten),
                                          new Sv1Table3Line("05", "11-12 классы"),
                                          new Sv1Table3Line("06", "13-16 классы", Sv1Table3LineType.Other),
                                          new Sv1Table3TotalLine("07", "Итого 10-12 (13-16) классы (сумма строк 04-06)"),
                                          new Sv1Table3TotalLine8("08", "Всего (сумма строк 01-03,07"),
                                      };
            // Groups the qualifying classes of all Ou records by ClassType, so that each Table3
            // line covers the whole report. An evening school adds all of its classes; a day
            // school adds only its evening classes.
            var allClasses = new Dictionary<ClassType, IList<SchoolClass>>();
            foreach (var ou in ouList)
            {
                var isAnyOuEveningStudents = false;
                foreach (var schoolClass in classesInOu[ou])
                {
                    isAnyOuEveningStudents = isAnyOuEveningStudents || schoolClass.IsEveningClass();
                    if (ou.IsEveningSchool || schoolClass.IsEveningClass())
                    {
                        if (!allClasses.ContainsKey(schoolClass.ClassType))
                            allClasses.Add(schoolClass.ClassType, new List<SchoolClass>());
                        allClasses[schoolClass.ClassType].Add(schoolClass);
                    }
                }

                // The Ou-level characteristics are added once for each Ou that is an evening
                // school or has at least one evening class.
                if (ou.IsEveningSchool || isAnyOuEveningStudents)
                    AddTable3Characteristics(ou, result);
            }
            for (int i = 0; i < 5; i++)
                CalculateSv1Table3Line(result, result.Table3.Lines[i], allClasses);
            //последние две строки подбираются как сумма
            var line = (Sv1Table3TotalLine) result.Table3.Lines[6];
            foreach (int n in new[] {3, 4, 5})
                line.AddLine(result.Table3.Lines[n]);
            var line4 = (Sv1Table3TotalLine) result.Table3.Lines[7];
            foreach (int n in new[] {0, 1, 2, 6})
                line4.AddLine(result.Table3.Lines[n]);
        }

        /// <summary>
        /// For one line, finds the classes of its parallels, counts classes and students by
        /// education form at the year's BeginDate, and then classifies the individual placements.
        /// Example: internal classes of 25 and 20, a correspondence class of 10 and 3 extern
        /// students give InternalClasses 2, InternalStudents 45, ClassesByCorrespondence 1,
        /// StudentsByCorrespondenceNum 10 and TotalStudentsNum 58.
        /// </summary>
        public virtual void CalculateSv1Table3Line(SV1Data result, Sv1Table3Line line, Dictionary<ClassType, IList<SchoolClass>> allClasses)
        {
            var currentTypes = this.table3LinesToClassTypes[line.LineNumber];
            // This is a lazy query over allClasses and is enumerated again each time schoolClasses
            // is used below.
            var classes = allClasses.Where(t => currentTypes.Contains(t.Key)).Select(t => t.Value);
            // These distinct ids of the Ou records owning the selected classes limit both
            // GetBadStudents and the placement query.
            var ous = classes.SelectMany(c => c, (c, cc) => cc.StudyPlan.Ou.Id).Distinct().ToList();
            var badStudents = GetBadStudents(result, ous);
            // Placements are loaded for the parallels, the year's BeginDate and these Ou ids, then
            // narrowed to the selected classes or to placements without a class. The query is
            // skipped when the line has no parallels.
            IList<StudentInClass> studentsInClass = currentTypes.Count > 0 
                ? StudentInClassDao.GetStudentsInClass(currentTypes, result.StudyYear.BeginDate, ous) 
                : new List<StudentInClass>();
            var schoolClasses = classes.SelectMany(c => c, (c, cc) => cc);
            studentsInClass =
                studentsInClass.Where(t => schoolClasses.Contains(t.SchoolClass) || t.SchoolClass == null).ToList();
            foreach (var schoolClass in schoolClasses)
            {
                int studentsCount = StudentInClassDao.GetCountStudentsInClass(schoolClass.Id, result.StudyYear.BeginDate);
                // Correspondence classes are counted on their own. Internal, BothCorresAndInternal
                // and Normal all count as internal, so a combined-form class counts once, as
                // internal, and any other form value is counted nowhere.
                if (schoolClass.EducationFormType == EducationFormType.Correspondence)
                {
                    line.ClassesByCorrespondence++;
                    line.StudentsByCorrespondenceNum += studentsCount;
                }
                if (schoolClass.EducationFormType == EducationFormType.Internal ||
                    schoolClass.EducationFormType == EducationFormType.BothCorresAndInternal ||
                    schoolClass.EducationFormType == EducationFormType.Normal)
                {
                    line.InternalClasses++;
                    line.InternalStudents += studentsCount;
                }
            }
            // Each placement is checked for every category, so one student can count as
            // second-year and also as extern or individual.
            foreach (var student in studentsInClass)
            {
                if (badStudents.Contains(student.Student.Id))
                    line.SecondYearStudents++;
                // Extern students are not counted on lines of type Other.
                if (student.StudyType == StudyType.Extern && line.LineType != Sv1Table3LineType.Other)
                    line.ExternStudentsNum++;
                if (student.StudyType == StudyType.Individual)
                    line.IndividualStudents++;
            }
            // Individual and second-year students are not added to the total.
            line.TotalStudentsNum = line.ExternStudentsNum + line.InternalStudents + line.StudentsByCorrespondenceNum;
        }

        /// <summary>
        /// Each characteristic is read for the report year and a missing property adds 0, so the
        /// Table3 totals are plain sums over the qualifying Ou records.
        /// </summary>
        private void AddTable3Characteristics(Ou ou, SV1Data result)
        {
            result.Table3.FinishedCommonLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedSchoolCommonLastYear, result.StudyYear.Id);
            result.Table3.FinishedCommonEarlier += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedSchoolCommonPreviousYear, result.StudyYear.Id);
            result.Table3.FinishedEveningLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedSchoolEveningLastYear, result.StudyYear.Id);
            result.Table3.FinishedEveningEarlier += GetPropertyAsInt(ou.Id, OuPropertyType.FinishedSchoolEveningPreviousYear, result.StudyYear.Id);
            result.Table3.InVillages += GetPropertyAsInt(ou.Id, OuPropertyType.StudyingInVillage, result.StudyYear.Id);
            result.Table3.StudiedCommonLastYear += GetPropertyAsInt(ou.Id, OuPropertyType.StudiedCommonSchoolLastYear, result.StudyYear.Id);
            result.Table3.SessionModeStudents += GetPropertyAsInt(ou.Id, OuPropertyType.StudentsSessionMode, result.StudyYear.Id);
            result.Table3.StudyingInYoungGroups += GetPropertyAsInt(ou.Id, OuPropertyType.StudiedInYouthGroup, result.StudyYear.Id);
        }

        #endregion

        #region Table4

        /// <summary>
        /// Table4 is recreated here so that it starts from zero. It needs the previous study year;
        /// without one, an information message is added and the table stays empty.
        /// </summary>
        private void FillTable4(SV1Data result)
        {
            result.Table4 = new Sv1Table4();
            if (result.PrevYear == null)
            {
                result.Errors.AddErrorIfNotExist(new ReportError(ReportErrorType.Information,
                                                                 "для выбранной даты отчета отсутствует предыдущий учебный год." +
                                                                 "Таблица4 не будет сформирована.", result.StudyYear, DbErrorType.TableForPrevYearIsMissing));
                return;
            }
            foreach (var ou in ouList)
            {
                FillExtraLines(ou, result);
                FillMoveToNextClass(ou, result);
                FillBaseGraduateStudents(ou, result);
            }
        }

        /// <summary>
        /// Maps the class a student left to a Table4 counter. Four and Five both go to Finished45
        /// through the first check, and Six to Twelve each go to their own counter. Five is not in
        /// the switch, so it counts once, and any other ClassType changes nothing.
        /// </summary>
        private static void AddLeavingStudent(Sv1Table4 table4, ClassType fromparallel)
        {
            if (fromparallel == ClassType.Four || fromparallel == ClassType.Five)
                table4.Finished45++;
            switch (fromparallel)
            {
                case ClassType.Six:
                    table4.Finished6++;
                    break;
                case ClassType.Seven:
                    table4.Finished7++;
                    break;
                case ClassType.Eight:
                    table4.Finished8++;
                    break;
                case ClassType.Nine:
                    table4.Finished9++;
                    break;
                case ClassType.Ten:
                    table4.Finished10++;
                    break;
                case ClassType.Eleven:
                    table4.Finished11++;
                    break;
                case ClassType.Twelve:
                    table4.Finished12++;
                    break;
            }
        }

        /// <summary>
        /// For an evening school, every student on the order counts. For a day school, only
        /// placements left through this order whose class is an evening class count, and placements
        /// without a class are skipped.
        /// </summary>
        private long MovedFromEveningClassOrSchoolCount(Ou ou, OrderInfo orderInfo)
        {
            if (ou.IsEveningSchool)
                return StudentToOrderDao.GetStudentCount(orderInfo.Id);
            return StudentInClassDao.GetByOutOrder(orderInfo.Id)
                .Count(t => t.SchoolClass != null && t.SchoolClass.IsEveningClass());
        }

        /// <summary>
        /// Tallies a full-school graduate for Table4. NoAttestat is raised before the document
        /// check, so it counts even when the graduation documents are missing. A gold or silver
        /// medal also counts as an attestat: a graduate on an extern order with a gold medal adds
        /// one each to GoldenMedal, ExternFullAttestat and FullAttestat.
        /// </summary>
        private static void AppendFullStudent(Student stud, SV1Data result, Ou ou, OrderInfo orderInfo)
        {
            bool isWithoutAttestat = orderInfo.OrderType == OrderType.GraduateWithoutAttestat;
            bool isExtern = orderInfo.OrderType == OrderType.GraduateExtern;
            if (isWithoutAttestat)
                result.Table4.NoAttestat++;
            // Without full-school documents the student adds at most to NoAttestat, and the
            // missing data is reported through HasFullGradDocs.
            if (!HasFullGradDocs(result, stud, ou))
                return;
            var document = stud.AfterFullSchoolActivity.GraduateDocument;
            bool hasAttestat = document == GraduateDocumentType.Attestat ||
                               document == GraduateDocumentType.GoldMedal ||
                               document == GraduateDocumentType.SilverMedal;
            if (document == GraduateDocumentType.GoldMedal)
                result.Table4.GoldenMedal++;
            if (document == GraduateDocumentType.SilverMedal)
                result.Table4.SilverMedal++;
            // Attestat holders return here, so the check below only sees other document types.
            if (hasAttestat)
            {
                if (isExtern)
                    result.Table4.ExternFullAttestat++;
                result.Table4.FullAttestat++;
                return;
            }
            // A document that is not an attestat is an error unless the order is a graduation
            // without attestat. The message carries the stored document type as extra data.
            if (!isWithoutAttestat)
            {
                var errorMes = string.Format("ОУ '{0}', ученик '{1}' - указанный документ об окончании школы не соответствует приказу о выпуске из ОУ", ou.KiasuoCodeAndName, stud);
                result.Errors.AddErrorIfNotExist(new ReportError(ReportErrorType.Error, errorMes, stud.ToDtoStudent(), DbErrorType.GraduateDocumentMismatch, stud.AfterFullSchoolActivity.GraduateDocument.ToString()));
            }
        }

        /// <summary>
        /// Reports missing basic-school graduation data for the student through AddErrorIfNotExist
        /// and returns false.
        /// </summary>
        private static bool HasBasicGradDocs(SV1Data result, Student stud, Ou ou)
        {
            bool hasDocs = stud.AfterBasicSchoolActivity != null && stud.AfterBasicSchoolActivity.GraduateDocument.HasValue;
            if (!hasDocs)
            {
                var errorMes = string.Format("Ученик {0}, ОУ '{1}' - не заполнены сведения о выпускных документах после основной школы", stud.Person.ShortFio, ou.KiasuoCodeAndName);
                result.Errors.AddErrorIfNotExist(new ReportError(ReportErrorType.Error, errorMes, stud.ToDtoStudent(), DbErrorType.NoGraduateDocuments));
            }
            return hasDocs;
        }

        /// <summary>
        /// The same check for the full school. AppendFullStudent and HasFullAttestat both call it
        /// before they read GraduateDocument, which relies on AfterFullSchoolActivity being
        /// present.
        /// </summary>
        private static bool HasFullGradDocs(SV1Data result, Student stud, Ou ou)
        {
            bool hasDocs = stud.AfterFullSchoolActivity != null && stud.AfterFullSchoolActivity.GraduateDocument.HasValue;
            if (!hasDocs)
            {
                var errorMes = string.Format("Ученик {0}, ОУ '{1}' - не заполнены сведения о выпускных документах после полной школы", stud.Person.ShortFio, ou.KiasuoCodeAndName);
                result.Errors.AddErrorIfNotExist(new ReportError(ReportErrorType.Error, errorMes, stud.ToDtoStudent(), DbErrorType.NoGraduateDocuments));
            }
            return hasDocs;
        }

        /// <summary>
        /// Returns false when documents are missing, which also records the error. Otherwise it is
        /// true for the same three document types that AppendFullStudent treats as an attestat.
        /// </summary>
        private static bool HasFullAttestat(SV1Data result, Student stud, Ou ou)
        {
            if (!HasFullGradDocs(result, stud, ou))
                return false;
            var document = stud.AfterFullSchoolActivity.GraduateDocument;
            return document == GraduateDocumentType.Attestat ||
                   document == GraduateDocumentType.GoldMedal ||
                   document == GraduateDocumentType.SilverMedal;
        }

        #endregion

        #region Table5

        /// <summary>
        /// Table5 counts the students of evening classes by teaching language. Lines are keyed by
        /// language InnerId, with two extra keys: -1 for the total line and -2 for a line that
        /// collects two ids. The first eight lines keep a fixed order, languages outside them get
        /// line numbers from 09 upward in the order they are met, and the table is padded to 16
        /// rows.
        /// </summary>
        private void FillTable5(SV1Data result, StudyYear studyYear)
        {
            var table5tmp = new Dictionary<long, Sv1Table5Line> {{-1, new Sv1Table5Line("01", "Всего", 0)}};
            table5tmp.Add(1, new Sv1Table5Line("02", "в том числе\nрусский", 0));
            table5tmp.Add(19, new Sv1Table5Line("03", "башкирский", 0));
            table5tmp.Add(60, new Sv1Table5Line("04", "татарский", 0));
            table5tmp.Add(71, new Sv1Table5Line("05", "чувашский", 0));
            table5tmp.Add(-2, new Sv1Table5Line("06", "марийский", 0));
            table5tmp.Add(63, new Sv1Table5Line("07", "тувинский", 0));
            table5tmp.Add(78, new Sv1Table5Line("08", "якутский", 0));
            // The last fixed line is 08, so ++lineNumber gives 9 for the first extra language.
            int lineNumber = 8;

            result.Table5 = new List<Sv1Table5Line>();
            result.Table5.Add(table5tmp[-1]);
            result.Table5.Add(table5tmp[1]);
            result.Table5.Add(table5tmp[19]);
            result.Table5.Add(table5tmp[60]);
            result.Table5.Add(table5tmp[71]);
            result.Table5.Add(table5tmp[-2]);
            result.Table5.Add(table5tmp[63]);
            result.Table5.Add(table5tmp[78]);
            foreach (var ou in ouList)
            {
                // Classes are read again through GetClassesWithBadHealth, with all four flags
                // false and the report year, instead of being taken from classesInOu.
                var schoolClasses = SchoolClassDao.GetClassesWithBadHealth(ou.Id, false, false, false, false, result.StudyYear.Id);
                foreach (var schoolClass in schoolClasses)
                {
                    if (ou.IsEveningSchool || schoolClass.IsEveningClass())
                    {
                        // The class language text must equal a LanguageType Text exactly;
                        // otherwise the dictionary indexer throws KeyNotFoundException.
                        var language = langTypes[(string)schoolClass.Language];
                        long langKey = language.InnerId;
                        // Inner ids 44 and 45 are counted together on the line stored under key
                        // -2.
                        if (langKey == 44 || langKey == 45)
                            langKey = -2;
                        // Each class adds to the total line -1 and to its language line, so the
                        // total equals the sum of the language lines. Example: a class of 12 with
                        // id 1 and a class of 7 with id 44 give a total of 19, 12 under key 1 and
                        // 7 under key -2.
                        var studentsCount = this.GetStudentsCount(schoolClass.Id, studyYear.GosReportDate);
                        table5tmp[-1].Number += studentsCount;
                        if (table5tmp.ContainsKey(langKey))
                            table5tmp[langKey].Number += studentsCount;
                        else
                            table5tmp.Add(langKey, new Sv1Table5Line((++lineNumber).ToString(), language.Text, studentsCount));
                    }
                }
            }
            //по возможности делаем нормальный порядок строк этой таблички
            while (result.Table5.Count < table5tmp.Values.Count)
            {
                long minPriority = Int64.MaxValue;
                Sv1Table5Line minLine = null;
                foreach (var pair in table5tmp)
                {
                    if (pair.Key < minPriority && !result.Table5.Contains(pair.Value))
                    {
                        minPriority = pair.Key;
                        minLine = pair.Value;
                    }
                }
                if (minLine != null && !result.Table5.Contains(minLine))
                    result.Table5.Add(minLine);
            }
            // Pads the table to at least 16 rows with empty lines; when there are more than 16
            // lines, none are removed.
            while (result.Table5.Count < 16)
                result.Table5.Add(new Sv1Table5Line(result.Table5.Count + 1, "", 0));
        }

        /// <summary>
        /// Counts the distinct placements in the class whose period contains the date. HQL between
        /// includes both ends, so a placement ending on that date still counts.
        /// </summary>
        private long GetStudentsCount(long scId, DateTime date)
        {
            return session.CreateQuery(@"
select count(distinct sic.Id)
from StudentInClass sic
where sic.SchoolClass.Id=:scId
and :date between sic.Period.BeginDate and sic.Period.EndDate")
                .SetParameter("scId", scId).SetParameter("date", date).UniqueResult<long>();
        }

        #endregion

        #region Table6

        /// <summary>
        /// For each evening class, or for every class of an evening school, loads the students at
        /// GosReportDate and adds each one to line1; students of parallel Ten and above also go to
        /// line2. Women is raised per class visit, so a student loaded for two classes counts
        /// twice. Age is taken at the date argument, not at GosReportDate.
        /// </summary>
        private void FillTable6Lines(Sv1Table6Line line1, Sv1Table6Line line2, Ou ou, SV1Data result, DateTime date, StudyYear studyYear)
        {
            var schoolclasses = this.classesInOu[ou];
            foreach (var cl in schoolclasses)
            {
                if (ou.IsEveningSchool || cl.IsEveningClass())
                {
                    var students = this.StudentDao.GetByClass(cl.Id, studyYear.GosReportDate);
                    foreach (var stud in students)
                    {
                        if (stud.Person.Sex == Sex.Female)
                            result.Table6.Women++;
                        AddStudent(result, line1, stud, date, ou);
                        // This relies on the numeric order of ClassType, so Eleven, Twelve and any
                        // later member also go to line2.
                        if (cl.ClassType >= ClassType.Ten)
                            AddStudent(result, line2, stud, date, ou);
                    }
                }
            }
        }

        /// <summary>
        /// The age buckets are 15 or less, 16 to 17, 18 to 29 and 30 or more, so each student with
        /// a birth date lands in exactly one. A student without a birth date is reported once and
        /// counted in no bucket.
        /// </summary>
        public void AddStudent(SV1Data result, Sv1Table6Line line, Student st, DateTime date, Ou ou)
        {
            // посчитать возраст на момент поиска
            if (st.Person.BirthDate == null)
            {
                var errorMes = $"У ученика '{st}', ОУ '{ou.KiasuoCodeAndName}' не указана дата рождения";
                result.Errors.AddErrorIfNotExist(new ReportError(ReportErrorType.Error, errorMes, st.ToDtoStudent(), DbErrorType.NoBirthDate));
                return;
            }
            // The age is the difference in years, less one when the birthday's day of year is
            // still ahead. Example: a difference of 16, a birth on day 200 and a date on day 60
            // give 15, so the student counts in Age15andBelow.
            int age = date.Year - st.Person.BirthDate.Value.Year;
            if (date.DayOfYear < st.Person.BirthDate.Value.DayOfYear)
                age--;

            if (age <= 15)
                line.Age15andBelow++;
            if (age > 15 && age <= 17)
                line.Age1617++;
            if (age > 17 && age <= 29)
                line.Age1829++;
            if (age >= 30)
                line.Age30andElder++;
        }

        #endregion

        #region Table7

        /// <summary>
        /// Includes only evening schools with a positive book count. Each such Ou adds one to
        /// OuCount and adds its books and textbooks in thousands; for example, 12500 books and 4000
        /// textbooks add 12.5 and 4.0.
        /// </summary>
        private void FillTable7(SV1Data result)
        {
            foreach (var ou in ouList)
            {
                if (ou.IsEveningSchool)
                {
                    var bookCount = GetPropertyAsDouble(ou.Id, OuPropertyType.TotalBooksAmount, result.StudyYear.Id);
                    if (bookCount > 0)
                    {
                        result.Table7.OuCount++;
                        result.Table7.BookCount += bookCount/1000.0;
                        var studyBookCount = GetPropertyAsDouble(ou.Id, OuPropertyType.TotalTextBooksAmount, result.StudyYear.Id);
                        result.Table7.StudyBookCount += studyBookCount/1000.0;
                        // A zero or missing textbook count is reported with a folder/type property
                        // path that locates the property, and the school stays counted.
                        if (studyBookCount == 0)
                        {
                            var errorMes = $"В ОУ '{ou.OuShortName}' задано свойство 'всего книжного фонда', но не указано 'из них школьных учебников'";
                            var propertyPath = $"{OuPropertyFolder.SchoolNumber}/{OuPropertyType.TotalTextBooksAmount}";
                            result.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, ou.ToDto(), DbErrorType.EmptyPropertyField, propertyPath));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same buckets as the public AddStudent, but takes the age from Utils.GetAge and
        /// records errors through AddError rather than AddErrorIfNotExist.
        /// </summary>
        private static void AddStudent(SV1Data result, Sv1Table6Line line3, Student stud, DateTime date)
        {
            // посчитать возраст на момент поиска
            if (stud.Person.BirthDate == null)
            {
                var errorMes = $" У ученика '{stud.Person.Fio.ShortFio}', код по КИАСУО '{stud.KiasuoCode}' не задана дата рождения";
                result.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, stud.ToDtoStudent(), DbErrorType.NoBirthDate));
                return;
            }
            int age = Utils.GetAge(stud.Person.BirthDate, date);
            if (age <= 15)
                line3.Age15andBelow++;
            if (age > 15 && age <= 17)
                line3.Age1617++;
            if (age > 17 && age <= 29)
                line3.Age1829++;
            if (age >= 30)
                line3.Age30andElder++;
        }

        /// <summary>
        /// Counts the Ou placements returned for this order as out order whose IsEveningStudent is
        /// true.
        /// </summary>
        private long GetEveningStudentsCount(OrderInfo orderInfo)
        {
            return StudentInOuDao.GetByOutOrder(orderInfo.Id).Count(t => t.IsEveningStudent());
        }

        #endregion

        #region Table9

        /// <summary>
        /// Classifies each evening school by the kinds of premises it uses. Own premises only go to
        /// row 01, other schools' only to 02 and other organisations' only to 03, while any two or
        /// all three kinds go to 04. Example: own premises plus an organisation's go to row 04 with
        /// the summed area and classroom counts of both.
        /// </summary>
        private void FillTable9(SV1Data result)
        {
            var row1 = new Sv1Table9Line("01", "1. Образовательные учреждения, использующие для занятий помещения только:\n" +
                                               "  а) собственные");
            var row2 = new Sv1Table9Line("02", "  б) других образовательных учреждений");
            var row3 = new Sv1Table9Line("03", "  в) предприятий и организаций");
            var row4 = new Sv1Table9Line("04", "2. Образовательные учреждения, использующие для занятий помещения:\n" +
                                               "  собственные, других образовательных учреждений, предприятий и организаций");
            result.Table9.Add(row1);
            result.Table9.Add(row2);
            result.Table9.Add(row3);
            result.Table9.Add(row4);
            foreach (var ou in ouList)
            {
                if (ou.IsEveningSchool)
                {
                    // Both sums are passed by reference and add up over the three property groups
                    // of this Ou.
                    double totalSquare = 0;
                    double totalClassrooms = 0;
                    bool hasTheir = this.FillSquareAndClassrooms(result, ou, OuPropertyType.WritePremise, OuPropertyType.BuildingsCount, OuPropertyType.ClassesCountInThem, ref totalClassrooms, ref totalSquare);
                    bool hasOtherOu = this.FillSquareAndClassrooms(result, ou, OuPropertyType.UsesOtherSchoolsHalls, OuPropertyType.OtherSchoolBuildingsCount, OuPropertyType.OtherSchoolClassesCount, ref totalClassrooms, ref totalSquare);
                    bool hasOtherOrg = this.FillSquareAndClassrooms(result, ou, OuPropertyType.UsesOtherOrganisationHalls, OuPropertyType.OtherOrganisationBuildingsCount, OuPropertyType.OtherOrganisationClassesCount, ref totalClassrooms, ref totalSquare);
                    // Reported when no kind of premises is used or a sum is zero. The rows below
                    // are still filled, and an Ou that uses no kind goes to no row.
                    if ((!hasOtherOrg && !hasOtherOu && !hasTheir) || totalSquare == 0 || totalClassrooms == 0)
                    {
                        var errorMes = $"В ОУ '{ou.OuShortName}', код по КИАСУО '{ou.KiasuoCode}', не заполнены или заполнены неверно " +
                                       $"характеристики таблицы 9 (ОУ не может не иметь помещений или классных комнат).";
                        result.Errors.AddError(new ReportError(ReportErrorType.Error, errorMes, ou.ToDto(), DbErrorType.EmptyPropertyField, OuPropertyFolder.GosReport.ToString()));
                    }
                    if (hasTheir && !hasOtherOrg && !hasOtherOu)
                        AddTable9Line(row1, totalSquare, totalClassrooms);
                    if (!hasTheir)
                    {
                        if (hasOtherOu && !hasOtherOrg)
                            AddTable9Line(row2, totalSquare, totalClassrooms);
                    }
                    if (!hasTheir)
                    {
                        if (hasOtherOrg && !hasOtherOu)
                            AddTable9Line(row3, totalSquare, totalClassrooms);
                    }
                    // Any pair of kinds is enough here, so an Ou using all three kinds also goes
                    // only to row 04, because rows 01 to 03 each require the other kinds to be
                    // absent.
                    if ((hasTheir && hasOtherOrg) || (hasTheir && hasOtherOu) || (hasOtherOu && hasOtherOrg))
                        AddTable9Line(row4, totalSquare, totalClassrooms);
                }
            }
        }

        /// <summary>
        /// The "uses" property decides whether this group counts. It is read as a double, so "да"
        /// gives 1 and any non-zero number counts as used; a zero or missing value adds nothing and
        /// returns false.
        /// </summary>
        private bool FillSquareAndClassrooms(SV1Data result, Ou ou, OuPropertyType usesClassroomsInnerId, OuPropertyType theirTotalSquareInnerId, OuPropertyType theirTotalNumberInnerId, ref double totalSquare, ref double totalClassrooms)
        {
            double hasTheir = GetPropertyAsDouble(ou.Id, usesClassroomsInnerId, result.StudyYear.Id);
            if (hasTheir == 0)
                return false;
            double squareThis = GetPropertyAsDouble(ou.Id, theirTotalSquareInnerId, result.StudyYear.Id);
            double classroomsThis = GetPropertyAsDouble(ou.Id, theirTotalNumberInnerId, result.StudyYear.Id);
            totalSquare = totalSquare + squareThis;
            totalClassrooms = totalClassrooms + classroomsThis;
            return true;
        }

        /// <summary>
        /// Adds one Ou to the row together with the values summed for it.
        /// </summary>
        private static void AddTable9Line(Sv1Table9Line table9Line, double classroomsInThisOu, double theirTotalSquare)
        {
            table9Line.OuCount++;
            table9Line.TotalClassrooms += classroomsInThisOu;
            table9Line.TotalSquare += theirTotalSquare;
        }

        #endregion

        #region Stuff

        /// <summary>
        /// Counts the distinct placements on the date in classes of the given plan whose type
        /// InnerId lies in the inclusive range from minClass to maxClass.
        /// </summary>
        public virtual long GetCountOfStudentsByClass(long minClass, long maxClass, DateTime currentDate, StudyPlan studyplan)
        {
            return session.CreateQuery(
                @"select count(distinct stc) 
            from  StudentInClass stc
            where :currentDate between stc.Period.BeginDate 
            and stc.Period.EndDate 
            and stc.SchoolClass.Type.InnerId >= :minClass
            and stc.SchoolClass.Type.InnerId <= :maxClass
            and stc.SchoolClass.StudyPlan = :plan")
                .SetParameter("currentDate", currentDate)
                .SetParameter("minClass", minClass)
                .SetParameter("maxClass", maxClass)
                .SetParameter("plan", studyplan).UniqueResult<long>();
        }

        /// <summary>
        /// Merges several reports into one. Scalar fields of Table1, Table3, Table4, Table6 and
        /// Table7 are summed over all non-empty reports. Line lists start as new lists over the
        /// first report's lines, and the other reports' lines are added to them by index. Every
        /// report must therefore have the same line order and count; a longer list in a later
        /// report throws when indexed.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            // The first report must be SV1Data, and Cast below still throws if a later report is
            // of another type.
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is SV1Data);
            // A report of an area without eligible schools has no tables and adds nothing.
            var cast = reports.Cast<SV1Data>().Where(t => t.Table1.Part1 != null).ToList();
            // When no report holds tables, the first report is returned as it is.
            if (cast.Count == 0) return reports[0];
            var first = cast.First();
            var result = new SV1Data
                             {
                                 StudyYear = first.StudyYear,
                                 PrevYear = first.PrevYear,
                                 Table1 = new SV1Table1Data
                                              {
                                                  Part1 =
                                                      new List<Sv1Table1Line>(first.Table1.Part1),
                                                  Part2 =
                                                      new List<Sv1Table1Line>(first.Table1.Part2),
                                                  TeachersForYouth =
                                                      cast.Sum(t => t.Table1.TeachersForYouth)
                                              },
                                 Table2 = new List<Sv1Table2Line>(first.Table2),
                                 Table3 = new Sv1Table3Data
                                              {
                                                  FinishedCommonEarlier = cast.Sum(t => t.Table3.FinishedCommonEarlier),
                                                  FinishedCommonLastYear = cast.Sum(t => t.Table3.FinishedCommonLastYear),
                                                  FinishedEveningEarlier = cast.Sum(t => t.Table3.FinishedEveningEarlier),
                                                  FinishedEveningLastYear = cast.Sum(t => t.Table3.FinishedEveningLastYear),
                                                  InVillages = cast.Sum(t => t.Table3.InVillages),
                                                  SessionModeStudents = cast.Sum(t => t.Table3.SessionModeStudents),
                                                  StudiedCommonLastYear = cast.Sum(t => t.Table3.StudiedCommonLastYear),
                                                  StudyingInYoungGroups = cast.Sum(t => t.Table3.StudyingInYoungGroups),
                                                  Lines = new List<Sv1Table3Line>(first.Table3.Lines)
                                              },
                                 Table4 = new Sv1Table4
                                              {
                                                  BasicAttestat = cast.Sum(t => t.Table4.BasicAttestat),
                                                  ExternBasicAttestat = cast.Sum(t => t.Table4.ExternBasicAttestat),
                                                  ExternFullAttestat = cast.Sum(t => t.Table4.ExternFullAttestat),
                                                  Finished45 = cast.Sum(t => t.Table4.Finished45),
                                                  Finished6 = cast.Sum(t => t.Table4.Finished6),
                                                  Finished7 = cast.Sum(t => t.Table4.Finished7),
                                                  Finished8 = cast.Sum(t => t.Table4.Finished8),
                                                  Finished9 = cast.Sum(t => t.Table4.Finished9),
                                                  Finished10 = cast.Sum(t => t.Table4.Finished10),
                                                  Finished11 = cast.Sum(t => t.Table4.Finished11),
                                                  Finished12 = cast.Sum(t => t.Table4.Finished12),
                                                  Finished13 = cast.Sum(t => t.Table4.Finished13),
                                                  Finished14 = cast.Sum(t => t.Table4.Finished14),
                                                  Finished15 = cast.Sum(t => t.Table4.Finished15),
                                                  Finished16 = cast.Sum(t => t.Table4.Finished16),
                                                  NoAttestat = cast.Sum(t => t.Table4.NoAttestat),
                                                  FullAttestat = cast.Sum(t => t.Table4.FullAttestat),
                                                  SilverMedal = cast.Sum(t => t.Table4.SilverMedal),
                                                  GoldenMedal = cast.Sum(t => t.Table4.GoldenMedal)
                                              },
                                 Table5 = new List<Sv1Table5Line>(first.Table5),
                                 Table6 = new Sv1Table6Data
                                              {
                                                  ReportYear = first.Table6.ReportYear,
                                                  Women = cast.Sum(t => t.Table6.Women),
                                                  Lines = new List<Sv1Table6Line>(first.Table6.Lines)
                                              },
                                 Table7 = new Sv1Table7Data
                                              {
                                                  BookCount = cast.Sum(t => t.Table7.BookCount),
                                                  OuCount = cast.Sum(t => t.Table7.OuCount),
                                                  StudyBookCount = cast.Sum(t => t.Table7.StudyBookCount)
                                              },
                                 Table8 = new List<Sv1Table8Line>(first.Table8),
                                 Table9 = new List<Sv1Table9Line>(first.Table9)
                             };
            // The first report is already in result, so only the remaining reports are added.
            foreach (var report in cast.Skip(1))
            {
                // Table1 and Table8 lines are combined through AddLine on the result's lines.
                for (int i = 0; i < report.Table1.Part1.Count; i++)
                    result.Table1.Part1[i].AddLine(report.Table1.Part1[i]);
                for (int i = 0; i < report.Table1.Part2.Count; i++)
                    result.Table1.Part2[i].AddLine(report.Table1.Part2[i]);
                // Table2, Table3, Table5, Table6 and Table9 lines are combined through the +
                // operator of their line types, and the sum is stored back at the same index.
                for (int i = 0; i < report.Table2.Count; i++)
                    result.Table2[i] += report.Table2[i];
                for (int i = 0; i < report.Table3.Lines.Count; i++)
                    result.Table3.Lines[i] += report.Table3.Lines[i];
                for (int i = 0; i < report.Table5.Count; i++)
                    result.Table5[i] = result.Table5[i] + report.Table5[i];
                for (int i = 0; i < report.Table6.Lines.Count; i++)
                    result.Table6.Lines[i] = result.Table6.Lines[i] + report.Table6.Lines[i];
                for (int i = 0; i < report.Table8.Count; i++)
                    result.Table8[i].AddLine(report.Table8[i]);
                for (int i = 0; i < report.Table9.Count; i++)
                    result.Table9[i] = result.Table9[i] + report.Table9[i];
            }
            return result;
        }

        /// <summary>
        /// A missing property adds 0; otherwise GetDataAsInt converts the stored data.
        /// </summary>
        private int GetPropertyAsInt(long ouId, OuPropertyType propType, long studyYearId)
        {
            var prop = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);
            if (prop == null)
                return 0;
            return prop.GetDataAsInt();
        }

        private double GetPropertyAsDouble(long ouId, OuPropertyType propType, long studyYearId)
        {
            var prop = OuPropertyDao.GetForOuPropertyType(ouId, propType, studyYearId);
            if (prop != null)
            {
                // The text "да" reads as 1, after trimming surrounding spaces, so that yes/no
                // properties can be used as numbers.
                if (prop.OuData.Trim() == "да")
                    return 1;
                return prop.GetDataAsDouble();
            }
            return 0;
        }

        #endregion

        #endregion

        /// <summary>
        /// Set at the start of DoGenerate and read by FillTable5.
        /// </summary>
        private IDictionary<string, LanguageType> langTypes;

        /// <summary>
        /// The Ou records that passed the passport check, in input order; the table loops iterate
        /// over this list.
        /// </summary>
        private IList<Ou> ouList;

        /// <summary>
        /// The classes of each Ou in ouList for the report year, loaded once in DoGenerate and
        /// reused for Tables 1, 2, 3 and 6.
        /// </summary>
        private IDictionary<Ou, IList<SchoolClass>> classesInOu;
    }
}
