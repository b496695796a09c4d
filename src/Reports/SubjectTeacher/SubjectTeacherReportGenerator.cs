/*
 * Builds a subject-teacher attestation report for one worker: for each lesson the worker teaches
 * on a date, and each student group in that lesson, it counts the students' marks for a chosen
 * period into a row of grade counts, average mark and percentages. Generate fetches the lessons
 * once and calls DoData for one period, or for every quarter, trimester and semester plus the year
 * when the year mark is chosen. It then adds a weighted total line for the chosen period only.
 * While rows are built, a shared dictionary collects students who got a 2 or were not attested,
 * with the subjects involved; this becomes a numbered second table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.SubjectTeacher;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Dao.Objects;
using DB.Objects;

namespace DB.Reports.SubjectTeacher
{
    public class SubjectTeacherReportGenerator : ReportGenerator
    {        
        /// <summary>
        /// Filled on first use by the MarkTypes property and reused for later lookups on this
        /// instance.
        /// </summary>
        private EnumDict<StandardMarkType, StandardMarkTypeEx> markTypes;
        public IWorkerDao WorkerDao { private get; set; }
        public IDictionaryService DictionaryService { private get; set; }
        public ILessonDao LessonDao { private get; set; }


        /// <summary>
        /// The base-class entry point is not supported here; callers must use Generate with a
        /// worker, mark type and date instead.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");

        }

        /// <summary>
        /// The result holds the per-group rows, one total line for the requested period, and the
        /// numbered list of students with a 2 or no attestation. The period caption comes from the
        /// context study year, not from date.
        /// </summary>
        public SubjectTeacherReportSerializableData Generate(long workerId, StandardMarkType standardMarkType, DateTime date)
        {
            var worker = WorkerDao.Get(workerId);

            var result = new SubjectTeacherReportSerializableData
                             {
                                 Fio = worker.Person.Fio.LongFio,
                                 Period = GetPeriodString(standardMarkType),
                                 ReportData = new List<SubjectTeacherReportData>(),
                                 NeattReportData = new List<SubjectTeacherReportData2>()
                             };

            IList<Lesson> lessons = LessonDao.GetForWorker(workerId, date);
            // Shared by every DoData call below, so entries and subject lists accumulate across
            // all periods processed in this call.
            Dictionary<SubjectTeacherReportData2, IList<string>> neatt = new Dictionary<SubjectTeacherReportData2, IList<string>>();
            // For a year report, every sub-period is listed before the year rows themselves. The
            // total below still sums only the year rows, because it filters on the period text.
            if (standardMarkType == StandardMarkType.YearMark)
            {
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Quarter1, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Quarter2, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Quarter3, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Quarter4, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Trimestr1, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Trimestr2, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Trimestr3, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Semester1, date, neatt));
                result.ReportData.AddRange(DoData(lessons, StandardMarkType.Semester2, date, neatt));
            }

            result.ReportData.AddRange(DoData(lessons, standardMarkType, date, neatt));

            // The period text of the requested mark type is used both as the total line's label
            // and as the filter that picks which rows are summed.
            StandardMarkTypeEx period = MarkTypes[standardMarkType];
             SubjectTeacherReportData total = new SubjectTeacherReportData
            {
                ClassGroup = "Всего",
                Period = (string)period,
                IsTotalLine = true
            };
            foreach (SubjectTeacherReportData t in result.ReportData.Where(t => t.Period == (string)period))
            {
                total.Total += t.Total;
                total.Attest2 += t.Attest2;
                total.Attest3 += t.Attest3;
                total.Attest4 += t.Attest4;
                total.Attest5 += t.Attest5;
                total.NotPassedBySickness += t.NotPassedBySickness;
                total.NotPassedWithReason += t.NotPassedWithReason;
                total.NotPassedWithoutReason += t.NotPassedWithoutReason;
                total.NotPassedCauseNotUsed += t.NotPassedCauseNotUsed;
                // Progress and quality are summed weighted by group size and divided by the summed
                // Total below, so larger groups count more: groups of 20 at 90 and 10 at 60 give
                // (1800+600)/30 = 80.
                total.ProgressPercent += t.Total*t.ProgressPercent;
                total.QualityPercent += t.Total * t.QualityPercent;
            }
            // Unlike the per-row average, the total average is rebuilt from the 2–5 counts, so
            // marks of One do not enter it. For example, 1 two, 2 threes and 1 five give (2+6+5)/4
            // = 3.25.
            int attestCount = total.Attest2 + total.Attest3 + total.Attest4 + total.Attest5;
            if (attestCount != 0)
            {
                int sum = total.Attest2 * 2 + total.Attest3 * 3 + total.Attest4 * 4 + total.Attest5 * 5;
                total.AvgMark = (double) sum / attestCount;
                total.AvgMark = Utils.Truncate(total.AvgMark);
            }

            // With no students in any summed row, both percentages stay at zero instead of
            // dividing by zero.
            if (total.Total != 0)
            {
                total.ProgressPercent /= total.Total;
                    total.ProgressPercent = Utils.Truncate(total.ProgressPercent);
                total.QualityPercent /= total.Total;
                    total.QualityPercent = Utils.Truncate(total.QualityPercent);
            }
                result.ReportData.Add(total);

            // Number is captured by the lambda; ToList forces the lazy Select to run once per
            // entry, so numbers run from 1 in the order the dictionary enumerates its keys. Each
            // entry's subject list is joined with commas.
            int number = 1;
            result.NeattReportData = neatt.Select(t =>
                                                      {
                                                          t.Key.Number = number++;
                                                          t.Key.Subjects = string.Join(", ", t.Value.ToArray());
                                                          return t.Key;
                                                      }).ToList();
                        
            return result;
        }

        /// <summary>
        /// Produces one row per lesson and group pair, sorted by the concatenated text of class
        /// group and subject.
        /// </summary>
        private IList<SubjectTeacherReportData> DoData(IList<Lesson> lessons, StandardMarkType markType,
                                                       DateTime date, IDictionary<SubjectTeacherReportData2, IList<string>> neatt)
        {
            var dataList = new List<SubjectTeacherReportData>();
            foreach (Lesson lesson in lessons)
            {
                foreach (StudentGroup group in lesson.Groups)
                {
                    var t = DoData(lesson, group, markType, date, neatt);
                    dataList.Add(t);
                }
            }
            return dataList.OrderBy(t => t.ClassGroup+t.Subject).ToList();
        }

        /// <summary>
        /// Builds one row for a lesson and group. Total counts the group's students whose class
        /// period contains date, which is not the same as the number of marks found.
        /// </summary>
        private SubjectTeacherReportData DoData(Lesson lesson, StudentGroup group, StandardMarkType markType,
                                                DateTime date, IDictionary<SubjectTeacherReportData2, IList<string>> neatt)
        {
            var row = new SubjectTeacherReportData
            {
                ClassGroup = group.Text,
                Total = group.StudentInClasses.Count(t => t.Period.Contains(date)),
                Subject = lesson.Subject.Text,
                Period = (string)MarkTypes[markType]
            };
            // AvgMark first holds the running sum of mark values, and students counts the marks
            // that entered that sum. The division happens after the loop.
            IList<SubjectTeacherReportHelper> list = Get(lesson, group, markType, date);
            int students = 0;
            foreach (SubjectTeacherReportHelper t in list)
            {
                switch (t.Mark.Mark)
                {
                    // A One counts in the average but in none of the Attest counters, so it
                    // affects neither quality nor progress.
                    case MarkValue.One:
                        row.AvgMark += 1;
                        students++;
                        break;
                    case MarkValue.Two:
                        row.AvgMark += 2;
                        students++;
                        row.Attest2 += 1;
                        // A new key object is built for every mark, so whether repeated marks
                        // share one entry depends on how SubjectTeacherReportData2 compares keys.
                        // The subject is appended each time, once per period processed.
                        var r = new SubjectTeacherReportData2 { Fio = t.Fio.LongFio, ClassGroup = row.ClassGroup, Reason = "2"};
                        if (!neatt.ContainsKey(r))
                        {
                            neatt.Add(r, new List<string>());
                        }
                        neatt[r].Add(lesson.Subject.Text);

                        break;
                    case MarkValue.Three:
                        row.AvgMark += 3;
                        students++;
                        row.Attest3 += 1;
                        break;
                    case MarkValue.Four:
                        row.AvgMark += 4;
                        students++;
                        row.Attest4 += 1;
                        break;
                    case MarkValue.Five:
                        row.AvgMark += 5;
                        students++;
                        row.Attest5 += 1;
                        break;
                    case MarkValue.NotPassedBySickness:
                        row.NotPassedBySickness += 1;
                        break;
                    case MarkValue.NotPassedWithReason:
                        row.NotPassedWithReason += 1;
                        break;
                    case MarkValue.NotPassedWithoutReason:
                        row.NotPassedWithoutReason += 1;
                        break;
                    case MarkValue.NotPassedCauseNotUsed:
                        row.NotPassedCauseNotUsed += 1;
                        break;
                    // These marks change no counter. Any other value makes the method throw.
                    case MarkValue.None:
                    case MarkValue.Passed:
                    case MarkValue.NotPassed:
                    case MarkValue.Released:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Sickness, with reason and without reason put the student in the not-attested
                // list. Cause-not-used does not.
                if (t.Mark.Mark == MarkValue.NotPassedBySickness || t.Mark.Mark == MarkValue.NotPassedWithoutReason || t.Mark.Mark == MarkValue.NotPassedWithReason)
                {
                    var r = new SubjectTeacherReportData2 { Fio = t.Fio.LongFio, ClassGroup = row.ClassGroup, Reason = "неаттестован"};
                    if (!neatt.ContainsKey(r))
                    {
                        neatt.Add(r, new List<string>());
                    }
                    neatt[r].Add(lesson.Subject.Text);
                }
            }
            if (students != 0)
            {
                // Example: marks 5, 4 and 2 give 11 / 3 = 3.67 before truncation.
                row.AvgMark = ((double)row.AvgMark) / students;
                row.AvgMark = Utils.Truncate(row.AvgMark);
            }
            if (row.Total != 0)
            {
                // Students with a 2 or an unexcused absence count as not progressing: Total 25, 3
                // twos and 2 without reason give 100 * 20 / 25 = 80.
                row.ProgressPercent = ((double)100 * (row.Total - row.Attest2 - row.NotPassedWithoutReason)) / row.Total;
                row.ProgressPercent = Utils.Truncate(row.ProgressPercent);
            }
            // Sick, excused and cause-not-used students are removed from the quality base.
            // Example: Total 25, 1 sick and 1 excused give a base of 23, and 10 fours or fives
            // give 100 * 10 / 23 ≈ 43.5.
            int attestatedCount = row.Total - row.NotPassedBySickness -
                                  row.NotPassedWithReason - row.NotPassedCauseNotUsed;
            if (attestatedCount != 0)
            {
                row.QualityPercent = ((double)100 * (row.Attest4 + row.Attest5)) /
                                     attestatedCount;
                row.QualityPercent = Utils.Truncate(row.QualityPercent);
            }
            return row;
        }

        /// <summary>
        /// Returns student name and mark pairs for marks of this lesson and period. Only lessons
        /// with federal hours above zero are included, and only students who belong to the group
        /// and whose class membership covers date.
        /// </summary>
        private IList<SubjectTeacherReportHelper> Get(Lesson lesson, StudentGroup group, StandardMarkType markType, DateTime date)
        {
            return session.CreateQuery(@"select new SubjectTeacherReportHelper(sig.StudentInClass.Student.Person.Fio, sm)
from StudentInClassGroup sig, StudentMark sm
where sm.MarkType.Lesson.Id = :lessonId
and sm.MarkType.StandardMark = :markType
and sm.MarkType.Lesson.SubjectHours.HoursFederal > 0
and sm.Student = sig.StudentInClass.Student
and sig.Group.Id=:groupId
and :date between sig.StudentInClass.Period.BeginDate and sig.StudentInClass.Period.EndDate")
                .SetParameter("lessonId", lesson.Id)
                .SetParameter("groupId", group.Id)
                .SetParameter("markType", markType)
                .SetParameter("date", date)
                .List<SubjectTeacherReportHelper>();
        }

        /// <summary>
        /// A year mark gives the year caption. Quarters, trimesters and semesters prefix the
        /// dictionary text of the period. Any other mark type throws.
        /// </summary>
        private string GetPeriodString(StandardMarkType standardMarkType)
        {
            string yearText = ContextService.StudyYear.YearText;

            if (standardMarkType == StandardMarkType.YearMark)
                return string.Format("{0} учебный год", yearText);

            if (standardMarkType.IsQuarter() || standardMarkType.IsTrimestr() || standardMarkType.IsSemester())
                return string.Format("{0} {1}", MarkTypes[standardMarkType].Text, yearText);

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Loads the mark-type dictionary from DictionaryService once and caches it in markTypes.
        /// </summary>
        private EnumDict<StandardMarkType, StandardMarkTypeEx> MarkTypes
        {
            get { return markTypes ?? (markTypes = DictionaryService.GetEnum<StandardMarkType, StandardMarkTypeEx>()); }
        }
    }
}
