/*
 * Builds a student's report-card rows for one study year. GetMarks loads the student's
 * non-elective lessons and their marks in two queries and joins them by lesson id. It then sorts
 * the lessons and turns each into a row of marks per period. After that it appends summary rows
 * for planned hours, total absences, sickness absences and the percentage of absences without
 * reason. The summary figures are computed per entry of standardMarkTypes, whose order fixes the
 * array indices that SetYearInfo and CreateStudentTableLine rely on.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO;
using Contracts.DTO.Reports;
using Contracts.DTO.StudentCard;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Reports.StudentTabel
{
    public partial class StudentTabelReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Set from outside; the getters are private, so only this class can read them.
        /// </summary>
        public IStudentInClassDao StudentInClassDao { private get; set; }
        public IStudentDao StudentDao { private get; set; }
        public IOrderDao OrderDao { private get; set; }

        /// <summary>
        /// Order matters: positions 0–3 are quarters, 4–6 trimesters, 7–8 semesters, 9 Year, 10
        /// Exam and 11 Final. SetYearInfo and CreateStudentTableLine index the summary arrays by
        /// these positions, so reordering or inserting entries shifts every summary column.
        /// </summary>
        private readonly IList<StandardMarkType> standardMarkTypes = new List<StandardMarkType>
                                                                {
                                                                      StandardMarkType.FirstQuarter
                                                                    , StandardMarkType.SecondQuarter
                                                                    , StandardMarkType.ThirdQuarter
                                                                    , StandardMarkType.FourthQuarter
                                                                    , StandardMarkType.FirstTrimestr
                                                                    , StandardMarkType.SecondTrimestr
                                                                    , StandardMarkType.ThirdTrimestr
                                                                    , StandardMarkType.FirstSemestr
                                                                    , StandardMarkType.SecondSemestr
                                                                    , StandardMarkType.Year
                                                                    , StandardMarkType.Exam
                                                                    , StandardMarkType.Final
                                                                };

        /// <summary>
        /// Always throws NotImplementedException, with a message saying the report is produced by
        /// another method.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            throw new System.NotImplementedException("Отчет генерируется другим методом");
        }

        /// <summary>
        /// Returns the latest order by OrderDate in the given study year whose type is among
        /// orderTypes and to which the student is linked through StudentToOrder. SetMaxResults(1)
        /// limits the query to one row before UniqueResult reads it, and no match yields null.
        /// </summary>
        private OrderInfo GetOrderInfo(long studyYearId, long studentId, params OrderType[] orderTypes)
        {
            return session.CreateQuery(
                @"from OrderInfo oi
where oi.StudyYear.Id=:studyYearId
and oi.OrderType in (:orderTypes)
and exists (select sto.Id from StudentToOrder sto where sto.Order.Id=oi.Id and sto.Student.Id=:studentId)
order by oi.OrderDate desc
")
                .SetParameter("studyYearId", studyYearId)
                .SetParameter("studentId", studentId)
                .SetParameterList("orderTypes", orderTypes)
                .SetMaxResults(1)
                .UniqueResult<OrderInfo>();
        }

        private IList<StudentTabelLine> GetMarks(long studentId, long studyYearId, StudyPeriodType studyPeriodType)
        {
            // Lessons come from every group that contains one of the student's StudentInClass
            // records, excluding electives and limited to the study year's plan; LessonTypeEx
            // supplies the lesson type's display text. Factoring lessons show the plain subject
            // name, and any other type appends its text in parentheses, as in "Subject (type
            // text)".
            var lessonsInfo = session
                 .CreateQuery(
                     @"select lig.Lesson.Id, lig.Lesson.Subject.Id, lig.Lesson.Subject.Text, lte,
lig.Lesson.SubjectHours.HoursFederal, lig.Lesson.SubjectHours.HoursRegional, lig.Lesson.SubjectHours.HoursOu
from LessonsInGroup lig, StudentGroup sg, StudentInClass sic, LessonTypeEx lte
where sic.Student.Id=:studentId and lig.Group.Id=sg.Id
and sic in elements(sg.StudentInClasses) and lig.Lesson.LessonType<>:exceptLessonType
and lig.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Id=:studyYearId
and lte.Key=lig.Lesson.LessonType")
                 .SetParameter("exceptLessonType", LessonType.Elective)
                 .SetParameter("studentId", studentId)
                 .SetParameter("studyYearId", studyYearId)
                 .List<object[]>()
                 .Select(t => new { LessonId = (long)t[0], SubjectId = (long)t[1], SubjectText = (string)t[2], LessonType = (LessonTypeEx)t[3], HoursFederal = (double)t[4], HoursRegional = (double)t[5], HoursOu = (double)t[6] })
                 .Select(t => new LessonInfo(t.LessonId
                    , t.SubjectId
                    , t.LessonType.Key == LessonType.Factoring ? t.SubjectText : string.Format("{0} ({1})", t.SubjectText, t.LessonType.Text)
                    , t.HoursFederal
                    , t.HoursRegional
                    , t.HoursOu));

            // Builds a map from lesson id to a map from mark type to MarkInfo, covering the
            // student's non-elective marks in the year; null absence counts become 0 through
            // GetInt. The inner ToDictionary throws ArgumentException if one lesson has two marks
            // with the same standard mark type.
            var rawMarks = session
                .CreateQuery(
                    @"select sm.MarkType.Lesson.Id, sm.MarkType.StandardMark, sm.Mark, sm.AbsenceWithReason, sm.AbsenceWithoutReason, sm.AbsenceSickness
from StudentMark sm
where sm.Student.Id=:studentId
and sm.MarkType.Lesson.LessonType<>:exceptLessonType
and sm.MarkType.Lesson.SubjectHours.StudyPlan.StudyPlan.StudyYear.Id=:studyYearId")
                .SetParameter("exceptLessonType", LessonType.Elective)
                .SetParameter("studentId", studentId)
                .SetParameter("studyYearId", studyYearId)
                .List<object[]>()
                .Select(t => new { LessonId = (long)t[0], MarkType = (StandardMarkType)t[1], Mark = (MarkValue)t[2], AbsenceWithReason = GetInt(t[3]), AbsenceWithoutReason = GetInt(t[4]), AbsenceSickness = GetInt(t[5]) })
                .GroupBy(t => t.LessonId)
                .ToDictionary(
                    t => t.Key,
                    t => t.ToDictionary(
                        o => o.MarkType,
                        o => new MarkInfo(o.Mark, o.AbsenceWithReason, o.AbsenceWithoutReason, o.AbsenceSickness))
                    );


            // Row counter captured by the Select below. It advances once per lesson because ToList
            // enumerates the sorted sequence a single time, so rows are numbered 1, 2, 3 in sorted
            // order.
            int number = 1;
            // This query is lazy and is enumerated again by OrderBy, Sum and GetValuesByMarkType. Each pass
            // builds new LessonInfo objects, so the marks must be attached here, inside the
            // Select, rather than in a separate step. Lessons with no marks keep the empty
            // dictionary from the constructor.
            var raw = lessonsInfo
                .Select(
                    t =>
                        {
                            if (rawMarks.ContainsKey(t.LessonId))
                            {
                                t.MarkInfos = rawMarks[t.LessonId];

                            }
                            return t;
                        });

            // Sorts with LessonInfo.CompareTo and emits one row per lesson. A period without a
            // mark becomes an empty cell, and Ege is always empty.
            var result = raw
                .OrderBy(t => t)
                .Select(
                    t => new StudentTabelLine
                             {
                                 Number = (number++).ToString(),
                                 Subject = t.Text,
                                 FirstQuarter = GetMark(t.MarkInfos, StandardMarkType.FirstQuarter),
                                 SecondQuarter = GetMark(t.MarkInfos, StandardMarkType.SecondQuarter),
                                 ThirdQuarter = GetMark(t.MarkInfos, StandardMarkType.ThirdQuarter),
                                 FourthQuarter = GetMark(t.MarkInfos, StandardMarkType.FourthQuarter),
                                 FirstTrimestr = GetMark(t.MarkInfos, StandardMarkType.FirstTrimestr),
                                 SecondTrimestr = GetMark(t.MarkInfos, StandardMarkType.SecondTrimestr),
                                 ThirdTrimestr = GetMark(t.MarkInfos, StandardMarkType.ThirdTrimestr),
                                 FirstSemestr = GetMark(t.MarkInfos, StandardMarkType.FirstSemestr),
                                 SecondSemestr = GetMark(t.MarkInfos, StandardMarkType.SecondSemestr),
                                 Year = GetMark(t.MarkInfos, StandardMarkType.Year),
                                 Exam = GetMark(t.MarkInfos, StandardMarkType.Exam),
                                 Ege = string.Empty,
                                 Final = GetMark(t.MarkInfos, StandardMarkType.Final)
                             }).ToList();
            // Planned hours across all lessons (federal plus regional plus OU), written into every
            // period column of the next row; it is also the divisor for the percentage row.
            var hoursSum = raw.Sum(t => t.HoursTotal);
            //Количество уроков
            result.Add(
                new StudentTabelLine
                {
                    Number = string.Empty,
                    Subject = "Кол-во уроков по учебному плану",
                    FirstQuarter = hoursSum.ToString(),
                    SecondQuarter = hoursSum.ToString(),
                    ThirdQuarter = hoursSum.ToString(),
                    FourthQuarter = hoursSum.ToString(),
                    FirstTrimestr = hoursSum.ToString(),
                    SecondTrimestr = hoursSum.ToString(),
                    ThirdTrimestr = hoursSum.ToString(),
                    FirstSemestr = hoursSum.ToString(),
                    SecondSemestr = hoursSum.ToString(),
                    Year = hoursSum.ToString(),
                    Exam = hoursSum.ToString(),
                    Ege = string.Empty,
                    Final = hoursSum.ToString()
                });

            //Всего пропущено
            var totalAbsenceCount = GetValuesByMarkType(raw, 0, mi => mi.AbsenceTotal).Select(t => t.Sum()).ToArray();
            // Each of these arrays holds 12 sums, one per entry of standardMarkTypes, and a lesson
            // without that mark adds 0. SetYearInfo may then replace the Year slot.
            SetYearInfo(totalAbsenceCount, studyPeriodType);
            //По болезни
            var sicknessAbsenceCount = GetValuesByMarkType(raw, 0, mi => mi.AbsenceSickness).Select(t => t.Sum()).ToArray();
            SetYearInfo(sicknessAbsenceCount, studyPeriodType);
            //С неуважительной причиной
            var absenceWithoutReasonCount = GetValuesByMarkType(raw, 0, mi => mi.AbsenceWithoutReason).Select(t => t.Sum()).ToArray();
            SetYearInfo(absenceWithoutReasonCount, studyPeriodType);

            //Процент от общего количества
            var absenceWithoutReasonPercentCount = new string[absenceWithoutReasonCount.Length];
            // Computes the percentage of planned hours missed without reason in each period. The
            // int count is divided by the double hoursSum, so 3 absences over 150 hours gives
            // 3/150*100 = 2, formatted with two decimals.
            for (int i = 0; i < absenceWithoutReasonCount.Length; i++)
            {
                absenceWithoutReasonPercentCount[i] = (absenceWithoutReasonCount[i]/hoursSum*100.0).ToString("F2");
                // Under a culture with a comma decimal separator, zero formats as "0,00"; that
                // case is shown as a bare "0".
                if (absenceWithoutReasonPercentCount[i] == "0,00")
                {
                    absenceWithoutReasonPercentCount[i] = "0";
                    
                }
            }

            // These rows are appended in a fixed order after the hours row: total absences, then
            // sickness absences, then the percentage row.
            result.Add(CreateStudentTableLine("Кол-во всего пропущено уроков", totalAbsenceCount));
            result.Add(CreateStudentTableLine("В т.ч. по болезни", sicknessAbsenceCount));
            result.Add(CreateStudentTableLine("% уроков пропущенных по неуважительной причине", absenceWithoutReasonPercentCount));
            return result;
        }

        /// <summary>
        /// Overwrites index 9 (Year) with the sum of the periods used by the study period type:
        /// quarters 0–3, trimesters 4–6 or semesters 7–8. For quarters, counts 2, 0, 1, 3 give Year
        /// = 6. Any other period type leaves the summed Year marks in place.
        /// </summary>
        private static void SetYearInfo(int[] counts, StudyPeriodType studyPeriodType)
        {
            switch (studyPeriodType)
            {
                case StudyPeriodType.Quarter:
                    counts[9] = counts.Take(4).Sum(t => t);
                    break;
                case StudyPeriodType.Trimester:
                    counts[9] = counts.Skip(4).Take(3).Sum(t => t);
                    break;
                case StudyPeriodType.Semester:
                    counts[9] = counts.Skip(7).Take(2).Sum(t => t);
                    break;
            }
        }

        /// <summary>
        /// Maps a 12-element array, in standardMarkTypes order, onto the period columns by index; a
        /// shorter array throws IndexOutOfRangeException. Number and Ege are left empty.
        /// </summary>
        private static StudentTabelLine CreateStudentTableLine<T>(string text, T[] info)
        {
            return new StudentTabelLine
            {
                Number = string.Empty,
                Subject = text,
                FirstQuarter = info[0].ToString(),
                SecondQuarter = info[1].ToString(),
                ThirdQuarter = info[2].ToString(),
                FourthQuarter = info[3].ToString(),
                FirstTrimestr = info[4].ToString(),
                SecondTrimestr = info[5].ToString(),
                ThirdTrimestr = info[6].ToString(),
                FirstSemestr = info[7].ToString(),
                SecondSemestr = info[8].ToString(),
                Year = info[9].ToString(),
                Exam = info[10].ToString(),
                Ege = string.Empty,
                Final = info[11].ToString()
            };
        }

        /// <summary>
        /// Evaluated lazily. The outer sequence follows standardMarkTypes, and each inner sequence
        /// walks raw again, taking func of that lesson's mark for the type, or defaultValue when
        /// the lesson has none.
        /// </summary>
        private IEnumerable<IEnumerable<T>> GetValuesByMarkType<T>(IEnumerable<LessonInfo> raw, T defaultValue, System.Func<MarkInfo, T> func)
        {
           return standardMarkTypes
                .Select(smt => raw
                    .Select(si => si.MarkInfos.ContainsKey(smt) ? func(si.MarkInfos[smt]) : defaultValue));
        }

        /// <summary>
        /// Returns the mark's string form, or an empty string when the lesson has no mark of that
        /// type.
        /// </summary>
        private static string GetMark(Dictionary<StandardMarkType, MarkInfo> marks, StandardMarkType standardMarkType)
        {
            var result = string.Empty;
            if (marks.ContainsKey(standardMarkType))
            {
                result = marks[standardMarkType].Mark.ToStringValue();
            }
            return result;
        }

        /// <summary>
        /// Turns a null column into 0. Any other value must be a boxed int, because the cast is an
        /// unboxing conversion.
        /// </summary>
        private static int GetInt(object obj)
        {
            if (obj == null)
            {
                return 0;
            }
            return (int)obj;
        }
    }
}
