/*
 * Builds the printable card for one student. Generate loads the student's latest class and
 * organisation links and fills personal, parent, award, document and address fields. It then adds
 * a marks table and an absence table. The marks table merges year results kept in the student's
 * XML properties with Semester2 marks queried through the inherited session, one column per study
 * year. The absence table sums absences per study year and adds the outcome of that year's exit
 * order. The DAO, converter and dictionary services are set from outside and must be in place
 * before Generate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.PrintStudentCard;
using DB.Objects;
using Contracts.Services;
using DB.Dao.Interfaces;
using DB.Objects.Orders;
using DB.Services.Interfaces;

namespace DB.Reports.PrintStudentCard
{
    /// <summary>
    /// Produces one card per student through Generate(long); the organisation-and-year entry point
    /// inherited from ReportGenerator is not used for this report.
    /// </summary>
    public class PrintStudentCardReportGenerator : ReportGenerator
    {
        /// <summary>
        /// One column of the marks table: the study year, the mark text for each subject name, and
        /// the class type shown under the year in the column title.
        /// </summary>
        internal class TempMarkInfo
        {
            public int StudyYearNumber { get; set; }

            public IDictionary<string, string> Marks { get; set; }

            public ClassTypeEx ClassType { get; set; }
        }

        /// <summary>
        /// Injected collaborators use private getters, so they can be set from outside but are read
        /// only inside this generator.
        /// </summary>
        public IStudentInClassDao StudentInClassDao { private get; set; }

        public IStudentInOuDao StudentInOuDao { private get; set; }

        public IStudentDao StudentDao { private get; set; }

        public IConverterService ConverterService { private get; set; }

        // Сервис реализующий методы для работы со справочниками.
        public IDictionaryService DictionaryService { private get; set; }

        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            // Calling the base entry point always throws, so callers must use Generate(studentId).
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        public PrintStudentCardReport Generate(long studentId)
        {
            // The last organisation link supplies the organisation name, its address and the exit
            // order text; if it is null, those fields stay empty.
            StudentInOu studentInOu = StudentInOuDao.GetLast(studentId);
            StudentInClass lastClass = StudentInClassDao.GetStudentForLastDate(studentId);

            // The student is taken from the last class link when one exists, which avoids a second
            // load; otherwise it is loaded directly by id.
            Student student = lastClass != null ? lastClass.Student : StudentDao.Get(studentId);

            Ou studentOu = studentInOu != null ? studentInOu.Ou : null;
            
            // The enum dictionaries turn stored enum values into display text for sex, parent
            // type, order type and class type; classTypes is also passed on to the table builders.
            EnumDict<Sex, SexEx> sexes = DictionaryService.GetEnum<Sex, SexEx>();
            EnumDict<ParentType, ParentTypeEx> parentTypes = DictionaryService.GetEnum<ParentType, ParentTypeEx>();
            EnumDict<OrderType, OrderTypeEx> orderTypes = DictionaryService.GetEnum<OrderType, OrderTypeEx>();
            EnumDict<ClassType, ClassTypeEx> classTypes = DictionaryService.GetEnum<ClassType, ClassTypeEx>();
            
            // Scalar fields fall back to empty strings when their source is missing. The class
            // entry date reads OrderIn.OrderInfo.OrderDate.Value, so a last class link needs an
            // entry order with a date. Awards are listed newest first, and each parent entry pairs
            // the parent-type text with the parent's long name.
            PrintStudentCardReport report = new PrintStudentCardReport
                                                {
                                                    Awards = student.Awards.Select(t=>t.ToDtoAward()).OrderByDescending(t=>t.AwardDate).ToList(),
                                                    BirthCertificate = student.Documents.ContainsKey(DocumentType.BirthCertificate) ? ConverterService.ToDtoDocument(student.Documents[DocumentType.BirthCertificate]) : null,
                                                    BirthDate = student.Person.BirthDate.HasValue ? student.Person.BirthDate.Value.ToString("dd.MM.yyyy") : string.Empty,
                                                    OuName = studentOu != null ? studentOu.OuName : string.Empty,
                                                    OuAddress =studentOu!=null && studentOu.Passport.Address != null? StringService.ToOrgAddressString(studentOu.Passport.Address): string.Empty,
                                                    Fio = student.Person.Fio,
                                                    LkNumber = StudentDao.GetLkNumber(studentId, ContextService.Now, ContextService.OuId),
                                                    Sex = student.Person.Sex.HasValue ? sexes[student.Person.Sex.Value].Text : string.Empty,
                                                    ClassText = lastClass != null ? lastClass.GetClassText() : string.Empty,
                                                    ClassInDate = lastClass != null ? lastClass.OrderIn.OrderInfo.OrderDate.Value.ToShortDateString() : string.Empty,
                                                    Parents = student.Parents.Select(t => new DtoParentLight{Type = parentTypes[t.Key].Text, LongFio = t.Value.Person.Fio.LongFio}).ToList(),
                                                    Addresses = new List<string>(),
                                                    Facultativs = GetFacultativs(studentId),
                                                    OutInfo = PrepareOutInfo(studentInOu, orderTypes)
                                                };

            // The marks table is filled after the object exists because it sets both TabelTitles
            // and Marks on the report.
            SetTabelData(report, student, classTypes);

            SetAbsenceData(report, student, classTypes);

            // Addresses start as an empty list; the registration address is added first and the
            // actual living address second, each only when present.
            if (student.RegAddress != null)
            {
                report.Addresses.Add(string.Format("домашний (по прописке):\r\n{0}",
                                                   StringService.ToPersonAddressString(student.RegAddress)));
            }

            if (student.LiveAddress != null)
            {
                report.Addresses.Add(string.Format("домашний (по фактическому проживанию):\r\n{0}",
                                                   StringService.ToPersonAddressString(student.LiveAddress)));
            }

            return report;
        }

        /// <summary>
        /// Gathers year columns from two sources, merges them, then writes the column titles and
        /// one row of 12 cells per subject into the report.
        /// </summary>
        private void SetTabelData(PrintStudentCardReport report, Student student, EnumDict<ClassType, ClassTypeEx> classTypes)
        {
            List<TempMarkInfo> tempXmlMarks = new List<TempMarkInfo>();

            // Without XML properties or XML years, the XML source gives no columns and only
            // database marks are used.
            if (student.XmlProperties != null &&
                student.XmlProperties.Years != null)
            {
                // XML years are sorted by study-year number, so the XML columns are chronological
                // before the merge.
                var linqTempXmlMarkInfos = from t in student.XmlProperties.Years
                                           orderby t.StudyYearNumber
                                           select t;

                foreach (var y in linqTempXmlMarkInfos)
                {
                    // Marks from all organisations in the same XML year go into one column; when
                    // two organisations report the same subject, the one read later wins.
                    var info = new TempMarkInfo{StudyYearNumber = y.StudyYearNumber, Marks = new Dictionary<string, string>()};

                    foreach (var o in y.OUs)
                    {
                        foreach (var m in o.Marks)
                        {
                            // Only second-semester marks are kept, but the class type below is
                            // taken from the first mark of any kind in the year. A year with no
                            // marks keeps a null class type.
                            if (m.StandartMarkType == StandardMarkType.Semester2)
                                info.Marks[m.Subject] = m.Mark.ToString();
                            if (info.ClassType == null)
                            {
                                // The mark's Parallel value is cast to int to look up the
                                // class-type dictionary entry.
                                info.ClassType = classTypes[(int) m.Parallel];
                            }
                        }
                    }
                    tempXmlMarks.Add(info);
                }
            }

                // Database marks are grouped by study-year number; the first mark seen for a year
                // fixes that column's class type.
                var tempMarks = new Dictionary<int, TempMarkInfo>();
                {
                    IList<PrintStudentCardMarkHelper> marks = GetMarks(student.Id);
                    foreach (PrintStudentCardMarkHelper m in marks)
                    {
                        if (!tempMarks.ContainsKey(m.YearNumber))
                        {
                            tempMarks.Add(m.YearNumber,
                                          new TempMarkInfo
                                              {
                                                  StudyYearNumber = m.YearNumber,
                                                  ClassType = classTypes[m.ClassType],
                                                  Marks = new Dictionary<string, string>()
                                              });
                        }
                        // A later mark for the same year and subject replaces an earlier one, so
                        // each cell holds a single value.
                        tempMarks[m.YearNumber].Marks[m.Subject] = m.Mark.ToStringValue();
                    }
                    // Database columns are matched to XML columns by class type and then sorted by
                    // year; see MergeMarks.
                    IList<TempMarkInfo> allTempMarks = MergeMarks(tempMarks.Values.ToList(), tempXmlMarks);

                    // The title array has a fixed length of 12, one slot per possible column;
                    // unused slots stay null.
                    report.TabelTitles = new string[12];

                    for (int i = 0; i < allTempMarks.Count; i++)
                    {
                        TempMarkInfo info = allTempMarks[i];
                        // Example: year 2010 with class type "5" gives the title "2010/2011", two
                        // line breaks, then "5". An imported year without marks has no class type.
                        report.TabelTitles[i] = string.Format("{0}/{1}\n\n{2}", info.StudyYearNumber,
                                                              info.StudyYearNumber + 1, info.ClassType != null ? info.ClassType.Text : string.Empty);
                    }

                    // Each subject gets a 12-cell array indexed by column position. Cells for
                    // years in which the subject has no mark stay null. Example: a subject marked
                    // only in the second column gives a row with only index 1 filled.
                    var subjectStrings = new Dictionary<string, string[]>();
                    {
                        int iPos = 0;
                        foreach(TempMarkInfo tempMark in allTempMarks)
                        {
                            foreach(string subject in tempMark.Marks.Keys)
                            {
                                if (!subjectStrings.ContainsKey(subject))
                                    subjectStrings[subject] = new string[12];
                                subjectStrings[subject][iPos] = tempMark.Marks[subject];
                            }
                            ++iPos;
                        }

                        // Rows are sorted by subject name.
                        report.Marks =
                            (from t in subjectStrings
                             select new DtoStudentCardMark
                                        {
                                            Subject = t.Key,
                                            Marks = t.Value
                                        }).OrderBy(t=>t.Subject).ToList();
                    }
                }

        }

        /// <summary>
        /// Builds four fixed rows with one cell per study year returned by GetAbsences. Cells are
        /// added to every row in the same pass, so all four rows have equal length.
        /// </summary>
        private void SetAbsenceData(PrintStudentCardReport report, Student student, EnumDict<ClassType, ClassTypeEx> classTypes)
        {
            report.Absence = new List<DtoStudentCardMark>();

            var allMissLine = new DtoStudentCardMark
                                 {
                                     Subject = "Кол-во проп. уроков",
                                     Marks = new List<string>()
                                 };

            var goodMissLine = new DtoStudentCardMark
                                              {
                                                  Subject = "В т. ч. по болезни и уважительным причинам",
                                                  Marks = new List<string>()
                                              };

            var movedMissLine = new DtoStudentCardMark
                                               {
                                                   Subject =
                                                       "Переведен в след. класс, оставлен  в том же классе, выпущен, исключен",
                                                   Marks = new List<string>()
                                               };

            var parentMissLine = new DtoStudentCardMark
                                                {
                                                    Subject = "Подпись классного руководителя",
                                                    Marks = new List<string>()
                                                };

            IList<PrintStudentCardAbsenceHelper> absences = GetAbsences(student.Id);
            foreach (PrintStudentCardAbsenceHelper a in absences)
            {
                // The first row counts all absences. Example: 3 for sickness, 2 without reason and
                // 1 with reason gives "6", and the second row gives "4" (sickness plus with
                // reason).
                allMissLine.Marks.Add(Convert.ToString(a.AbsenceSickness + a.AbsenceWithoutReason + a.AbsenceWithReason));
                goodMissLine.Marks.Add(Convert.ToString(a.AbsenceSickness + a.AbsenceWithReason));
                
                // The exit order type of the year is mapped to a short outcome word; the three
                // graduation groups, in-organisation or not, all map to the same word.
                OrderType orderType = GetOrderType(student.Id, a.YearNumber);
                if ((orderType == OrderType.StudentMoved) || (orderType == OrderType.StudentMovedDifferentStudyForm))
                    movedMissLine.Marks.Add("переведен");
                else if (orderType == OrderType.StudentExcluded)
                    movedMissLine.Marks.Add("исключен");
                else if (orderType == OrderType.StudentStopStudied)
                    movedMissLine.Marks.Add("выбыл");

                else if (orderType == OrderType.StudentGraduatedAndLeft ||
                    orderType == OrderType.StudentGraduatedAndWent ||
                    orderType == OrderType.StudentGraduatedAndStay)
                    movedMissLine.Marks.Add("выпущен");
                
                else if (orderType == OrderType.StudentGraduatedAndLeftFromOuInOu ||
                    orderType == OrderType.StudentGraduatedAndWentFromOuInOu ||
                    orderType == OrderType.StudentGraduatedAndStayFromOuInOu)
                    movedMissLine.Marks.Add("выпущен");

                else if (orderType == OrderType.StudentOstavlenNaVtoroyGod)
                    movedMissLine.Marks.Add("оставлен");
                else
                {
                    // An empty cell for a year with no recognised outcome keeps this row aligned
                    // with the other rows.
                    movedMissLine.Marks.Add("");
                }

                // The signature row gets only blank cells, so there is space to sign on the
                // printed card.
                parentMissLine.Marks.Add("");
            }

            // Rows are added in a fixed order: total absences, excused absences, outcome, then
            // signature.
            report.Absence.Add(allMissLine);
            report.Absence.Add(goodMissLine);
            report.Absence.Add(movedMissLine);
            report.Absence.Add(parentMissLine);
        }

        private OrderType GetOrderType(long studentId, int studyYear)
        {

            // The results are ordered by order date, so LastOrDefault() takes the most recent exit
            // order of the year; a year without one gives the default type, which maps to no outcome.
            var orderType =
                session.CreateQuery(@"
                    select sic.OrderOut.OrderInfo.OrderType
                    from StudentInClass sic
                    where sic.Student.Id=:id and                   
                    sic.OrderOut.OrderInfo.StudyYear.YearNumber=:sy                    
                    order by sic.OrderOut.OrderInfo.OrderDate
                    ")
                .SetParameter("id",studentId)
                .SetParameter("sy", studyYear)
                .List<OrderType>();

            // An empty result gives default(OrderType).
            return orderType.LastOrDefault();
        }

        private IList<PrintStudentCardMarkHelper> GetMarks(long studentId)
        {
            // Returns one row per second-semester mark of the student, with the study-year number
            // from the lesson's study plan, the plan's class type, the mark and the subject text.
            var marks = session.CreateQuery(@"
                    select new PrintStudentCardMarkHelper(sm.MarkType.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.YearNumber,
                    sm.MarkType.Lesson.SubjectHours.StudyPlan.ClassType,
                    sm.Mark, sm.MarkType.Lesson.Subject.Text)
                    from StudentMark sm
                    where sm.Student.Id=:id and sm.MarkType.StandardMark=:type
                    ")
                .SetParameter("id", studentId)
                .SetParameter("type", StandardMarkType.Semester2)
                .List<PrintStudentCardMarkHelper>();
            return marks;
        }

        private IList<PrintStudentCardAbsenceHelper> GetAbsences(long studentId)
        {
            // Sums each absence counter per study year, ordered by year number, so the absence
            // columns are chronological. Convert.ToInt32 turns a null sum into 0.
            var absences = session.CreateQuery(@"
                    select sm.MarkType.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.YearNumber,                    
                    sum(sm.AbsenceSickness),
                    sum(sm.AbsenceWithoutReason),    
                    sum(sm.AbsenceWithReason)        
                    from StudentMark sm
                    where sm.Student.Id=:id 
                    group by sm.MarkType.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.YearNumber                    
                    order by sm.MarkType.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.YearNumber                    
                    ")
                .SetParameter("id", studentId)                
                .List<object[]>()
                .Select(o=>new PrintStudentCardAbsenceHelper(Convert.ToInt32(o[0]), Convert.ToInt32(o[1]), Convert.ToInt32(o[2]), Convert.ToInt32(o[3])))
                .ToList();
            return absences;
        }

        /// <summary>
        /// Starts from the XML columns. Each database column copies its marks into every existing
        /// column with the same class type, compared with ==, replacing marks for the same subject.
        /// Only a database column that matches nothing is added as a new column.
        /// </summary>
        private static IList<TempMarkInfo> MergeMarks(IList<TempMarkInfo> notXmlTempMarks, IList<TempMarkInfo> tempXmlMarks)
        {
            var allTempMarks = new List<TempMarkInfo>(tempXmlMarks);
            foreach (var tempMark in notXmlTempMarks)
            {
                bool isFind = false;
                foreach (var tempMarkX in allTempMarks)
                {
                    // Example: an XML column for year 2010 with class type "5" and a database
                    // column for year 2011 with class type "5" merge into one column that keeps
                    // year 2010.
                    if (tempMarkX.ClassType == tempMark.ClassType)
                    {
                        foreach (var keyValuePair in tempMark.Marks)
                        {
                            tempMarkX.Marks[keyValuePair.Key] = keyValuePair.Value;
                        }
                        isFind = true;
                    }
                }

                if (!isFind)
                {
                    allTempMarks.Add(tempMark);
                }
                
            }
            // Sorting by year restores chronological order after unmatched database columns are
            // appended at the end.
            return allTempMarks.OrderBy(t => t.StudyYearNumber).ToList();
        }

        private static string PrepareOutInfo(StudentInOu studentInOu, EnumDict<OrderType, OrderTypeEx> orderTypes)
        {
            // Text is produced only when the last organisation link has an exit order; the order
            // date is read with .Value, so that order needs a date.
            if (studentInOu != null && studentInOu.OrderOut != null)
            {
                OrderInfo info = studentInOu.OrderOut.OrderInfo;
                // Example: an exit order numbered 15 gives the order-type text, two spaces, "№
                // 15", two spaces, "от" and the short date.
                return string.Format("{0}  № {1}  от {2}", orderTypes[info.OrderType].Text, info.Number,
                                     info.OrderDate.Value.ToShortDateString());
            }
            return string.Empty;
        }

        private IList<DtoFacultativ> GetFacultativs(long studentId)
        {
            // Joins the student's class groups to the lessons given in those groups and keeps only
            // facultative lessons, giving one study-year and subject pair per matching group and
            // lesson pair.
            var marks = session.CreateQuery(@"
                    select new DtoFacultativ(lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.YearNumber, lig.Lesson.Subject.Text)
                    from StudentInClassGroup as sicg, LessonsInGroup as lig 
                    where sicg.StudentInClass.Student.Id=:id and lig.Group=sicg.Group
                    and lig.Lesson.LessonType=:type
                    ")
                .SetParameter("id", studentId)
                .SetParameter("type", LessonType.Facultative)
                .List<DtoFacultativ>();
            return marks;
        }

    }
}
