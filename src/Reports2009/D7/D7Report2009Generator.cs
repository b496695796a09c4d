using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D7;
using Contracts.Exceptions;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports2009.D7
{
    public partial class D7Report2009Generator : Report2009Generator
    {
        #region private fields

        /// <summary>
        /// Language types keyed by their text, rebuilt on each DoGenerate call; ToDictionary throws
        /// if two types share a text.
        /// </summary>
        private IDictionary<string, LanguageType> langTypes;
        private DateTime reportDate;

        #endregion

        #region Properties

        /// <summary>
        /// Setter-only dependencies that are assigned from outside before generation.
        /// </summary>
        public IDictionaryService DictionaryService { private get; set; }
        public ISchoolClassDao SchoolClassDao { private get; set; }
        public IStudentInClassDao StudentInClassDao { private get; set; }

        #endregion

        #region private code

        /// <summary>
        /// Returns a report with warnings and errors and, when at least one school passes
        /// screening, lines ordered by report code.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            langTypes = DictionaryService.GetStrings<LanguageType>().ToDictionary(t => t.Text);
            reportDate = date;
            // This check runs after langTypes and reportDate are set, so a missing year leaves
            // those fields filled but produces no report.
            if (year == null) 
            {
                var msg = String.Format("Нет учебного года");
                throw new KiasuoException(msg);
            }
            var report = new DtoD7Report { StudyYear = year.ToDto() };

            var ous = new List<Ou>();
            foreach (var ou in ouList)
            {
                // Correction schools are warned about and excluded. A school without a filled
                // passport is logged as an Error but is still counted.
                if (ou.IsCorrectionSchool)
                {
                    string err = string.Format("ОУ '{0}' - коррекционное ОУ, исключено из отчета", ou.KiasuoCodeAndName);
                    report.Errors.AddError(new ReportError(ReportErrorType.Warning, err, new DtoIdentified(ou.Id), DbErrorType.WrongOu));
                    continue;
                }
                if (!ou.IsPassportFilled())
                {
                    string err = string.Format("ОУ '{0}' - не заполнен паспорт", ou.KiasuoCodeAndName);
                    report.Errors.AddError(new ReportError(ReportErrorType.Error, err, new DtoIdentified(ou.Id), DbErrorType.WrongOu));
                }
                ous.Add(ou);
            }
            // With no schools left, the method returns before Lines is assigned, which is how Sum
            // recognises an empty area.
            if (ous.Count == 0)
                return report;

            var dtoLines = new Dictionary<int, DtoD7BasicLine>();

            // Languages with code -1 get no line. The rest become lines keyed by their code, so a
            // code that repeats, or that equals 1 or 84–87, makes Dictionary.Add throw.
            var nonRusLangTypes = langTypes.Values.Where(t => t.D7ReportCode != -1)
                                  .OrderBy(t => t.D7ReportCode);
            dtoLines.Add(1, new DtoD7Line1(1, "1. По всем учреждениям с языками обучения и с изучением языка как предмета (сумма стр. 2-83 и 84-86 по  гр. 4-7 и гр. 9-12)"));
            foreach (var nonRusLangType in nonRusLangTypes)
            {
                // Code 53 gets the Russian line type, and every other language code gets the basic
                // line.
                if (nonRusLangType.D7ReportCode != 53)
                    dtoLines.Add(nonRusLangType.D7ReportCode, new DtoD7BasicLine(nonRusLangType.D7ReportCode, nonRusLangType.Text));
                else
                    dtoLines.Add(nonRusLangType.D7ReportCode, new DtoD7RussianLine(nonRusLangType.D7ReportCode, nonRusLangType.Text));
            }
            dtoLines.Add(84, new DtoD7RussianLine(84, "Из общего числа (стр. 01):\n2. Учреждения с русским языком обучения"));
            dtoLines.Add(85, new DtoD7RussianLine(85, "3. Учреждения с нерусским(и) языками обучения"));
            dtoLines.Add(86, new DtoD7RussianLine(86, "4. Учреждения с русским и нерусским(и) языками обучения"));
            dtoLines.Add(87, new DtoD7Line87(87, "5. Учреждения в которых нерусские языки изучаются факультативно или в кружках"));


            // Each school adds to the same line objects, so totals build up across all schools.
            foreach (var ou in ous)
            {
                CalcOuAndStudentsByLanguage(ou, year, dtoLines, report);
                CalcNonRussianOuAndStudents(ou, dtoLines, report, year);
            }

            report.Lines = dtoLines.Values.OrderBy(t => t.LineNumber).ToList();
            var allLine = dtoLines[1];
            for (int i = 84; i <= 86; i++)
            {
                var fileRow = dtoLines[i];
                allLine.Class14byLangLong += fileRow.Class14byLangLong;
                allLine.Class59byLangLong += fileRow.Class59byLangLong;
                allLine.Class1011byLangLong += fileRow.Class1011byLangLong;
                allLine.NoRusClass14Long += fileRow.NoRusClass14Long;
                allLine.NoRusClass59Long += fileRow.NoRusClass59Long;
                allLine.NoRusClass1011Long += fileRow.NoRusClass1011Long;
            }

            return report;
        }

        #region GetStudCount

        /// <summary>
        /// Counts class enrolments whose period contains the date, with both ends included.
        /// </summary>
        private long GetStudCount(SchoolClass schoolClass, DateTime date)
        {
            var stdCount = session.CreateQuery("select count(sc.Id) from StudentInClass as sc where sc.SchoolClass.Id=:scId and :now between sc.Period.BeginDate and sc.Period.EndDate")
                            .SetParameter("scId", schoolClass.Id)
                            .SetParameter("now", date)
                            .UniqueResult<long>();

            return stdCount;
        }

        #endregion

        #region IsD7Class
        /// <summary>
        /// Checks are tried in order and the first failure warns and excludes the class, so a class
        /// that fails both gets only the correction warning.
        /// </summary>
        private static bool IsD7Class(SchoolClass cl, DtoD7Report report)
        {
            if (cl.CorrectionType != null)
            {
                string err = string.Format("Класс '{0}', ОУ {1} - исключен из отчета как коррекционный.", cl, cl.StudyPlan.Ou.KiasuoCodeAndName);
                report.Errors.AddError(new ReportError(ReportErrorType.Warning, err, new DtoIdentified(cl.Id), DbErrorType.CorrectionClass));
                return false;
            }
            if (cl.EducationFormType != EducationFormType.Full)
            {
                string err = string.Format("Класс '{0}', ОУ {1} - исключен из отчета: не очная форма обучения.", cl, cl.StudyPlan.Ou.KiasuoCodeAndName);
                report.Errors.AddError(new ReportError(ReportErrorType.Warning, err, new DtoIdentified(cl.Id), DbErrorType.NotFullForm));
                return false;
            }
            return true;
        }

        #endregion

        #region CalcNonRussianOuAndStudents

        /// <summary>
        /// Fills the non-Russian columns: a pupil counts only with a native-language subject lesson
        /// in one of their groups and a class that passes IsD7Class.
        /// </summary>
        private void CalcNonRussianOuAndStudents(Ou ou, IDictionary<int, DtoD7BasicLine> lines, DtoD7Report report, StudyYear studyYear)
        {
            //Расчет ОУ и обучающихся по языкам изучения отдельных учебных предметов
            //Выбираем обучающихся с нерусским родным языком, которые имеют предмет
            var studList = session.CreateQuery(@"
select sto.Student 
from StudentInOu sto 
where sto.Ou.Id = :ouId
 and :now between sto.Period.BeginDate and sto.Period.EndDate
 and sto.Student.NativeLanguage <> :rus
")
                            .SetParameter("ouId", ou.Id)
                            .SetParameter("now", reportDate)
                            .SetParameter("rus", langTypes.Where(t => t.Value.InnerId == 1).Select(t => t.Value).First())
                            .List<Student>();
            {
                // Languages already counted for this school, so OuNonRussianLong grows by at most
                // one per language per school.
                var ouNonRus = new List<LanguageType>();
                foreach (var student in studList)
                {
                    // Pupils whose language has no matching subject are skipped.
                    var subj = GetSubject(student.NativeLanguage);
                    if (subj == null)
                        continue;
                    // Counts subject-type lessons of that subject in groups the pupil belongs to
                    // through a class enrolment active on reportDate.
                    var lvq2 = Convert.ToInt64(session.CreateQuery(@"
select count(l.Id)  
from Lesson l, StudentInClass stc, StudentInClassGroup stclgr, LessonsInGroup lgr
where l.Subject = :subj
 and l.LessonType = :predm 
 and stc.Student = :stud and :now between stc.Period.BeginDate and stc.Period.EndDate
 and stclgr.StudentInClass = stc 
 and lgr.Lesson = l
 and lgr.Group = stclgr.Group
")
                                            .SetParameter("predm", LessonType.Subject)
                                            .SetParameter("subj", subj)
                                            .SetParameter("stud", student)
                                            .SetParameter("now", reportDate)
                                            .UniqueResult());
                    // The class is taken as of the year's GosReportDate rather than reportDate.
                    var stdnInCls = StudentInClassDao.GetForStudent(student.Id, studyYear.GosReportDate);
                    if (stdnInCls == null)
                        continue;
                    SchoolClass cls = stdnInCls.SchoolClass;
                    // The short-circuit means IsD7Class, and its warning, runs only for pupils who
                    // have such lessons. It adds a warning each time a pupil reaches it.
                    if (lvq2 == 0 || !IsD7Class(cls, report))
                        continue;

                    // A native language with code -1 has no line, so the pupil is skipped. The
                    // lookup by text throws if the language is missing from it.
                    DtoD7BasicLine line;
                    if (!lines.TryGetValue(langTypes[(string)student.NativeLanguage].D7ReportCode, out line))
                        continue;
                    if (!ouNonRus.Contains(student.NativeLanguage)) //уникальность школы
                    {
                        ouNonRus.Add(student.NativeLanguage);
                        line.OuNonRussianLong++;
                    }

                    // A class type in none of the three bands adds no pupil, although the school
                    // count above may already have grown.
                    if (cls.ClassType.Is14())
                        line.NoRusClass14Long++;
                    else if (cls.ClassType.Is59())
                        line.NoRusClass59Long++;
                    else if (cls.ClassType.Is1012())
                        line.NoRusClass1011Long++;

                }
            }
        }

        /// <summary>
        /// Looks for the subject named as the language text followed by " язык" in the LanguageRF
        /// group, among ids below the bound. Returns null when there is none.
        /// </summary>
        private Subject GetSubject(LanguageType language)
        {
            var subject = session.CreateQuery(@"from Subject as subj 
where subj.GroupSubject = :RFLang 
and subj.Text = :lng
and subj.Id < 100000000")
                          .SetParameter("RFLang", GroupSubject.LanguageRF)
                          .SetParameter("lng", language.Text + " язык")
                          .UniqueResult<Subject>();
            return subject;
        }

        #endregion

        #endregion

        /// <summary>
        /// Merges area reports of this type into one. The first report with lines supplies the year
        /// and the starting values.
        /// </summary>
        public DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is DtoD7Report);
            // A report of an area without eligible schools has no tables and adds nothing.
            var rs = reports.Cast<DtoD7Report>().Where(r => r.Lines != null).ToList();
            // When no area has lines, the first input report is returned as is.
            if (rs.Count == 0) return reports[0];
            var first = rs.First();
            var report = new DtoD7Report { StudyYear = first.StudyYear, Lines = new List<DtoD7BasicLine>(first.Lines) };
            foreach (var r in rs.Skip(1))
            {
                for (int i = 0; i < r.Lines.Count; i++)
                {
                    // This relies on every report listing the same lines in the same order, which
                    // DoGenerate gives when each area uses the same language list. A report with
                    // more lines than the first would index past the end.
                    report.Lines[i] += r.Lines[i];
                }
            }
            return report;
        }
    }
}
