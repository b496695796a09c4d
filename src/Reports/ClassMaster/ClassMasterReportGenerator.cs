/*
 * Builds a class teacher's summary for one school class. For a given standard mark type it shows
 * each student's mark in each subject with absence counts, each student's mean and each subject
 * column's mean. Generate loads the class, creates the empty report containers and hands them to
 * FillData. FillData runs two queries, one for the marks in the basic lessons of the class's
 * groups and one for the students enrolled at the given date, then fixes the subject columns. It
 * then walks the students in name order, filling one table row each while adding up the column and
 * overall totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using Contracts.DTO;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.ClassMaster;
using DB.Objects;

namespace DB.Reports.ClassMaster
{
    public class ClassMasterReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Not supported for this report; callers use Generate with a class, a mark type and a date
        /// instead.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        /// <summary>
        /// Must be set before Generate, which loads the class through it.
        /// </summary>
        public ISchoolClassDao SchoolClassDao { private get; set; }

        /// <summary>
        /// Subjects, Table and Total start empty here and are filled only by FillData, so the
        /// result is complete only after that call.
        /// </summary>
        public ClassMasterReportData Generate(long schoolClassId, StandardMarkType standardMarkType, DateTime dateTime)
        {
            SchoolClass schoolClass = SchoolClassDao.Get(schoolClassId);

            var result = new ClassMasterReportData
                             {
                                 Class = schoolClass.Text,
                                 StudyPeriod = StringService.ToString(standardMarkType),
                                 Subjects = new ClassMasterReportData.TT(),
                                 Table = new List<ClassMasterStudentInfo>(),
                                 Total = new ClassMasterReportData.TT()
                             };
            FillData(result, schoolClassId, standardMarkType, dateTime);
            return result;
        }

        private void FillData(ClassMasterReportData result, long schoolClassId, StandardMarkType standardMarkType, DateTime dateTime)
        {
            // Each row holds, in index order t[0] to t[6], the student Fio, the subject text, the
            // mark, absence with reason, absence without reason, absence through sickness and the
            // mark's Id. A mark is included only if the student belonged at the given date to a
            // group of this class, that group has the mark's lesson, and the lesson is of the
            // basic type.
            string queryText = @"
select sicg.StudentInClass.Student.Person.Fio, sm.MarkType.Lesson.Subject.Text, sm.Mark, sm.AbsenceWithReason, sm.AbsenceWithoutReason, sm.AbsenceSickness, sm.Id
from StudentMark sm, StudentInClassGroup sicg, LessonsInGroup lig
where
sm.MarkType.StandardMark=:markType
and sm.MarkType.Lesson.LessonType=:lessonType
and :now between sicg.StudentInClass.Period.BeginDate and sicg.StudentInClass.Period.EndDate
and sm.Student=sicg.StudentInClass.Student
and sicg.Group.SchoolClass.Id=:scId
and lig.Lesson=sm.MarkType.Lesson
and lig.Group=sicg.Group
";

            IList<object[]> markList =
                session.CreateQuery(queryText)
                    .SetParameter("scId", schoolClassId)
                    .SetParameter("markType", standardMarkType)
                    .SetParameter("lessonType", LessonType.Basic)
                    .SetParameter("now", dateTime)
                    .List<object[]>();

            // The columns are the distinct subject names in sorted order, capped at 16, so
            // subjects past the sixteenth alphabetically get no column. The list is then padded
            // with empty names so every row has exactly 16 subject cells, e.g. 11 subjects plus 5
            // blanks.
            List<string> subjectList = markList.Select(t => (string) t[1]).Distinct().OrderBy(t => t).Take(16).ToList();
            string emptyString = string.Empty;
            int diff = 16 - subjectList.Count;
            for (var i = 0; i < diff; i++)
            {
                subjectList.Add(emptyString);
            }

            // For each student and then each subject, only the row with the highest mark Id is
            // kept, so several marks of this type in one subject collapse to one. The three
            // absence values are read through GetInt, so null counts become 0.
            Dictionary<Fio, gt<Fio, Dictionary<string, gs<MarkValue, int, int, int>>>> markDic =
                markList.GroupBy(t => (Fio) t[0]).Select(t => new gt<Fio, Dictionary<string, gs<MarkValue, int, int, int>>>(t.Key,
                                                                                                                           t.GroupBy(o => (string) o[1]).Select(
                                                                                                                               o =>
                                                                                                                               o.OrderByDescending(s => (long) s[6])
                                                                                                                                .First()).ToDictionary(o => (string) o[1],
                                                                                                                                                       o => new gs<MarkValue, int, int, int>(
                                                                                                                                                                (MarkValue) o[2],
                                                                                                                                                                GetInt(o[3]),
                                                                                                                                                                GetInt(o[4]), GetInt(o[5])))))
                    .ToDictionary(t => t.Fio, t => t);


            // Rows come from enrolment, not from marks, so students without marks still get a row;
            // matching them to markDic relies on the Fio values from the two queries comparing
            // equal.
            IList<Fio> classStudents =
                session.CreateQuery(@"
select sic.Student.Person.Fio
from StudentInClass sic
where
:now between sic.Period.BeginDate and sic.Period.EndDate
and sic.SchoolClass.Id=:scId
")
                    .SetParameter("scId", schoolClassId)
                    .SetParameter("now", dateTime)
                    .List<Fio>().OrderBy(t => t.LongFio).ToList();

            var counter = 0;

            int absenceSicknesTotal = 0;
            int absenceWithReasonTotal = 0;
            int absenceWithoutReasonTotal = 0;

            double studentMeanMarkTotal = 0;
            // Holds one [sum, count] pair per subject column, used for the per-subject means in
            // the Total row.
            var columnSummList = new List<List<int>>(subjectList.Select(t => new List<int> { 0, 0 }));
            foreach (Fio fio in classStudents)
            {
                gt<Fio, Dictionary<string, gs<MarkValue, int, int, int>>> currentStudent = markDic.ContainsKey(fio) ? markDic[fio] : null;

                counter++;
                var ssi = new ClassMasterStudentInfo
                              {
                                  Number = counter.ToString(),
                                  Fio = fio.ShortFio,
                                  Info = new ClassMasterStudentInfo.TT
                                             {
                                                 Info = new List<KeyValuePair<string, string>>()
                                             }
                              };

                int studentMarkSumm = 0;
                int studentMarkAmount = 0;

                int absenceSicknes = 0;
                int absenceWithReason = 0;
                int absenceWithoutReason = 0;

                for (var i = 0; i < subjectList.Count; i++)
                {
                    string subject = subjectList[i];

                    string mark = emptyString;
                    string absence = emptyString;
                    // Blank padding columns, and subjects in which the student has no entry, leave
                    // both cells empty and add nothing to the totals.
                    if (subject != emptyString && currentStudent != null && currentStudent.Subjects.ContainsKey(subject))
                    {
                        gs<MarkValue, int, int, int> stud = currentStudent.Subjects[subject];

                        // Marks from One to Five add their numeric value to both the student's and
                        // the column's sum and count. An Absence mark adds only to the counts, so
                        // it pulls the means down like a zero: two graded marks a and b plus one
                        // Absence give (a + b) / 3. Other mark values count toward neither, but
                        // their absences are still shown.
                        if ((int)stud.Mark >= (int)MarkValue.One && (int)stud.Mark <= (int)MarkValue.Five)
                        {
                            var m = (byte)(int)stud.Mark;
                            mark = m.ToString();
                            studentMarkSumm += m;
                            studentMarkAmount++;

                            List<int> lst = columnSummList[i];
                            lst[0] += m;
                            List<int> lst1 = columnSummList[i];
                            lst1[1] += 1;
                        }
                        else if (stud.Mark == MarkValue.Absence)
                        {
                            studentMarkAmount++;
                            List<int> lst1 = columnSummList[i];
                            lst1[1] += 1;
                        }

                        // The cell text is sickness/with reason/without reason, e.g. "1/0/2".
                        absence = string.Format("{0}/{1}/{2}", stud.AbsenceSickness, stud.AbsenceWithReason,
                                                stud.AbsenceWithoutReason);

                        absenceSicknes += stud.AbsenceSickness;
                        absenceWithReason += stud.AbsenceWithReason;
                        absenceWithoutReason += stud.AbsenceWithoutReason;
                    }

                    ssi.Info.Info.Add(new KeyValuePair<string, string>(mark, absence));
                }
                // A student with no counted marks gets a mean of 0, which still adds 0 to the
                // class total below.
                double studentMeanMark = studentMarkAmount != 0 ? (double) studentMarkSumm / studentMarkAmount : 0;
                studentMeanMarkTotal += studentMeanMark;

                // After the 16 subject pairs, every row ends with two more pairs: the truncated
                // mean with "X" in the absence slot, then "X" with the student's absence total
                // from AbsString.
                ssi.Info.Info.Add(new KeyValuePair<string, string>(Contracts.Utils.Utils.Truncate(studentMeanMark).ToString(), "X"));
                ssi.Info.Info.Add(new KeyValuePair<string, string>("X", AbsString(absenceSicknes, absenceWithReason, absenceWithoutReason)));
                result.Table.Add(ssi);

                absenceSicknesTotal += absenceSicknes;
                absenceWithReasonTotal += absenceWithReason;
                absenceWithoutReasonTotal += absenceWithoutReason;
            }

            result.Subjects.Info = subjectList;
            // Column means are truncated; a column with no counted marks, including every blank
            // padding column, is left empty.
            result.Total.Info = columnSummList.Select(t => t[1] > 0 ? Contracts.Utils.Utils.Truncate((double)t[0] / t[1]).ToString() : emptyString).ToList();
            // The overall mean divides the sum of student means by the number of students found by
            // the mark query, which can differ from the number of table rows.
            int studentCount = markDic.Count;
            result.Total.Info.Add(studentCount > 0 ? Contracts.Utils.Utils.Truncate(studentMeanMarkTotal / studentCount).ToString() : emptyString);
            result.Total.Info.Add(AbsString(absenceSicknesTotal, absenceWithReasonTotal, absenceWithoutReasonTotal));


        }

        /// <summary>
        /// Absence counts may come back null from the query; null reads as 0.
        /// </summary>
        private static int GetInt(object obj)
        {
            return obj == null ? 0 : (int)obj;
        }

        /// <summary>
        /// Gives the total followed by its three parts, e.g. 2, 1 and 0 give "3(2/1/0)".
        /// </summary>
        private static string AbsString(int absenceSickness, int absenceWithReason, int absenceWithoutReason)
        {
            return string.Format("{0}({1}/{2}/{3})", absenceSickness + absenceWithReason + absenceWithoutReason, absenceSickness,
                                                absenceWithReason, absenceWithoutReason);
        }
    }
}
