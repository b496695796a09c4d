/*
 * Builds a D6 report of school counts for a study year from a list of Ou records, and adds such
 * reports together. DoGenerate turns each Ou that is neither a correction nor an evening school
 * into a D6Info through CalculateInfo, sorted by OuKod. CalculateInfo reads student, class,
 * teacher and small-class counts from the DAOs, the class service and HQL queries on the shared
 * session. Every table is then filled from that InfoList alone: table 1 buckets beginner schools
 * by class and teacher count, table 2 buckets basic and full schools by class count, and tables
 * 31–43 bucket each school type by student count. Each table ends with a total row over the rows
 * added before it, and Sum later merges the reports of several areas row by row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.D6;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;

namespace DB.Reports.D6
{
    public class D6ReportGenerator : ReportGenerator
    {
        /// <summary>
        /// Adds the area reports field by field. The first report seeds the tables and every later
        /// one is added row by row, so all reports must have tables of the same length and row
        /// order; a longer table in a later report goes out of range. InfoList is not carried
        /// into the sum.
        /// </summary>
        public override DtoReport Sum(IList<DtoReport> reports)
        {
            // Only the first element is type-checked here; Cast below throws InvalidCastException
            // when it reaches a later element that is not a D6Report.
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is D6Report);
            // A report of an area without eligible schools has empty tables and adds nothing.
            var typedReports = reports.Cast<D6Report>().Where(t => t.Table1.Count > 0).ToList();
            // When every report has empty tables, the first input report is returned as it is
            // rather than a new sum.
            if (typedReports.Count == 0) return reports[0];
            // The first non-empty report supplies StudyYear and the starting rows; the scalar
            // counters are summed over all non-empty reports.
            var res = typedReports.First();
            var d6 = new D6Report
            {
                StudyYear = res.StudyYear,
                ClassComplectLess15 = typedReports.Sum(t => t.ClassComplectLess15),
                AddPar07 = typedReports.Sum(t => t.AddPar07),
                AddPar08 = typedReports.Sum(t => t.AddPar08),
                AddPar09 = typedReports.Sum(t => t.AddPar09),

                Table1 = new List<D6TableLine1>(res.Table1),
                Table2 = new List<D6TableLine2>(res.Table2),
                Table31 = new List<D6TableLine1>(res.Table31),
                Table32 = new List<D6TableLine1>(res.Table32),
                Table33 = new List<D6TableLine1>(res.Table33),
                Table41 = new List<D6TableLine1>(res.Table41),
                Table42 = new List<D6TableLine1>(res.Table42),
                Table43 = new List<D6TableLine1>(res.Table43)
            };
            // Later reports are added in list order. Each loop runs over the later report's
            // length, so a shorter later table leaves the trailing rows of the sum as the first
            // report had them. Reports from DoGenerate with a non-empty school list always have 6,
            // 13 and 3 rows, so they line up.
            foreach (var d in typedReports.Skip(1))
            {
                for (int i = 0; i < d.Table1.Count; i++)
                    d6.Table1[i] += d.Table1[i];

                for (int i = 0; i < d.Table2.Count; i++)
                    d6.Table2[i] += d.Table2[i];

                for (int i = 0; i < d.Table31.Count; i++)
                    d6.Table31[i] += d.Table31[i];

                for (int i = 0; i < d.Table32.Count; i++)
                    d6.Table32[i] += d.Table32[i];

                for (int i = 0; i < d.Table33.Count; i++)
                    d6.Table33[i] += d.Table33[i];

                for (int i = 0; i < d.Table41.Count; i++)
                    d6.Table41[i] += d.Table41[i];

                for (int i = 0; i < d.Table42.Count; i++)
                    d6.Table42[i] += d.Table42[i];

                for (int i = 0; i < d.Table43.Count; i++)
                    d6.Table43[i] += d.Table43[i];
            }
            return d6;
        }

        /// <summary>
        /// Must be set before generation, because CalculateInfo calls it for each school's study
        /// plan; the private getter means only this class reads it.
        /// </summary>
        public ISchoolClassService SchoolClassService { private get; set; }
        /// <summary>
        /// Looked up by Ou id and the report's StudyYear id; a null plan becomes a report error and
        /// leaves the class-based counts of that school unset.
        /// </summary>
        public IStudyPlanDao StudyPlanDao { private get; set; }

        /// <summary>
        /// Loads each complect found for a plan so its classes can be collected in
        /// CalculateClassComplectLess15.
        /// </summary>
        public IClassComplectDao ClassComplectDao { private get; set; }

        /// <summary>
        /// Order matters here: InfoList must be built before any table is filled, and each total
        /// row is added right after its rows, since CalculateSumStrTable adds every line already in
        /// the list.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            var result = new D6Report
            {
                StudyYear = year.ToDto(),
                Table1 = new List<D6TableLine1>(),
                Table2 = new List<D6TableLine2>(),
                Table31 = new List<D6TableLine1>(),
                Table32 = new List<D6TableLine1>(),
                Table33 = new List<D6TableLine1>(),
                Table41 = new List<D6TableLine1>(),
                Table42 = new List<D6TableLine1>(),
                Table43 = new List<D6TableLine1>(),
            };
            // With no schools every table stays empty and InfoList is not assigned; Sum then skips
            // this report because Table1 is empty.
            if (ouList.Count == 0)
                return result;
            // Correction and evening schools never reach CalculateInfo, so they raise no errors
            // and count in no table. Errors from the other schools are added to result while this
            // runs.
            result.InfoList =
                ouList.Where(t => !t.IsCorrectionSchool && !t.IsEveningSchool)
                    .Select(t => CalculateInfo(t, result, year))
                    .OrderBy(t => t.OuKod)
                    .ToList();
            // Only schools with a study plan get a computed ClassComplectLess15 from
            // CalculateInfo.
            result.ClassComplectLess15 = result.InfoList.Sum(t => t.ClassComplectLess15);

            // Rows 1-5 cover class counts 1 to 5, with row 5 also taking every school with more
            // classes; the total row gets number 6 and the last title.
            for (int i = 1; i <= 5; i++)
                CalculateStrTable1(result, i);
            result.Table1.Add(CalculateSumStrTable(result.Table1, nameRowTable1[5], 6));

            // One row per class-count range in table2diap; the total row that follows is number
            // 13.
            for (int i = 1; i <= 12; i++)
                CalculateStrTable2(result, i);
            result.Table2.Add(CalculateSumStrTable2(result.Table2));


            // Tables 31-33 count schools and 41-43 sum their students. The second digit is the Ou
            // type (1 beginner, 2 basic, 3 full) and picks the ranges Diapozon1, 2 or 3. Row 1
            // takes city schools, row 2 rural ones, and the total row reuses number 3.
            result.Table31.Add(CalculateStrTable3(result.InfoList, 1, 1, true, Diapozon1));
            result.Table31.Add(CalculateStrTable3(result.InfoList, 2, 1, false, Diapozon1));
            result.Table31.Add(CalculateSumStrTable(result.Table31, nameRowTable3[2], 3));

            result.Table32.Add(CalculateStrTable3(result.InfoList, 1, 2, true, Diapozon2));
            result.Table32.Add(CalculateStrTable3(result.InfoList, 2, 2, false, Diapozon2));
            result.Table32.Add(CalculateSumStrTable(result.Table32, nameRowTable3[2], 3));

            result.Table33.Add(CalculateStrTable3(result.InfoList, 1, 3, true, Diapozon3));
            result.Table33.Add(CalculateStrTable3(result.InfoList, 2, 3, false, Diapozon3));
            result.Table33.Add(CalculateSumStrTable(result.Table33, nameRowTable3[2], 3));

            // Same rows and ranges as tables 31-33, but each cell is the summed StudentCount of
            // the matching schools instead of their number.
            result.Table41.Add(CalculateStrTable4(result.InfoList, 1, 1, true, Diapozon1));
            result.Table41.Add(CalculateStrTable4(result.InfoList, 2, 1, false, Diapozon1));
            result.Table41.Add(CalculateSumStrTable(result.Table41, nameRowTable3[2], 3));

            result.Table42.Add(CalculateStrTable4(result.InfoList, 1, 2, true, Diapozon2));
            result.Table42.Add(CalculateStrTable4(result.InfoList, 2, 2, false, Diapozon2));
            result.Table42.Add(CalculateSumStrTable(result.Table42, nameRowTable3[2], 3));

            result.Table43.Add(CalculateStrTable4(result.InfoList, 1, 3, true, Diapozon3));
            result.Table43.Add(CalculateStrTable4(result.InfoList, 2, 3, false, Diapozon3));
            result.Table43.Add(CalculateSumStrTable(result.Table43, nameRowTable3[2], 3));

            return result;
        }

        /// <summary>
        /// Pairs of inclusive bounds on StudentCount, read two at a time from the start, where pair
        /// k fills column k+3. Here 12 pairs fill Col3 to Col14. The first pair spans 0 to 10000
        /// and covers all later pairs, which follow on without gaps, so for schools inside that
        /// span Col3 equals the sum of the other columns.
        /// </summary>
        private readonly int[] Diapozon1 =
            {
                0, 10000, 0, 9, 10, 14, 15, 20, 21, 29, 30, 40,
                41, 60, 61, 100, 101, 120, 121, 180, 181, 280, 281, 10000
            };

        /// <summary>
        /// Eight pairs, so only Col3 to Col10 are filled; canDo stops the remaining columns, which
        /// keep their initial values.
        /// </summary>
        private readonly int[] Diapozon2 =
            {
                0, 10000, 0, 40, 41, 100, 101, 200, 201, 280, 281, 400, 401,
                640, 641, 10000
            };

        /// <summary>
        /// Eleven pairs fill Col3 to Col13; for Col14, start is 22 and last is 21, so canDo is
        /// false.
        /// </summary>
        private readonly int[] Diapozon3 =
            {
                0, 10000, 0, 100, 101, 200, 201, 280, 281, 400, 401,
                640, 641, 880, 881, 1120, 1121, 1360, 1361, 1600, 1601,
                10000
            };

        /// <summary>
        /// Col3 to Col10 are read without a check, so bend needs at least 16 entries; later columns
        /// are filled only while a whole pair remains. Callers pass n 1 with isCity true and n 2
        /// with isCity false, and n also picks the row title.
        /// </summary>
        private D6TableLine1 CalculateStrTable3(IList<D6Info> list, int n, int typeOu, bool isCity, int[] bend)
        {
            var res = new D6TableLine1
            {
                Title = nameRowTable3[n - 1],
                Number = n,
            };

            int start = 0;
            int last = bend.Length - 1;

            res.Col3 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col4 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col5 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col6 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col7 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col8 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col9 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col10 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            // canDo(start, last) is start < last, which holds exactly when bend[start + 1] exists.
            // With Diapozon2 (16 entries, last 15), start is 16 at Col11, so the check fails.
            if (canDo(start, last))
                res.Col11 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col12 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col13 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col14 = CalcCountSchool(list, typeOu, isCity, bend[start], bend[start + 1]);

            return res;

        }

        /// <summary>
        /// Mirrors CalculateStrTable3 column for column, using CalcStudentsInSchool in place of
        /// CalcCountSchool; the row titles also come from nameRowTable3.
        /// </summary>
        private D6TableLine1 CalculateStrTable4(IList<D6Info> list, int n, int typeOu, bool isCity, int[] bend)
        {
            var res = new D6TableLine1
            {
                Title = nameRowTable3[n - 1],
                Number = n,
            };

            int start = 0;
            int last = bend.Length - 1;

            res.Col3 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col4 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col5 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col6 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col7 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col8 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col9 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            res.Col10 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col11 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col12 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col13 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);
            start = start + 2;
            if (canDo(start, last))
                res.Col14 = CalcStudentsInSchool(list, typeOu, isCity, bend[start], bend[start + 1]);

            return res;

        }

        /// <summary>
        /// A school counts when its type and city flag match and StudentCount lies in [begin, end],
        /// both ends included. A school of 15 falls in Diapozon1's 15-20 pair and not in the 10-14
        /// one.
        /// </summary>
        private static int CalcCountSchool(IList<D6Info> list, int typeOu, bool isCity, int begin, int end)
        {
            return list.Count(info => info.OuType == typeOu && info.IsCitySchool == isCity && info.StudentCount >= begin && info.StudentCount <= end);
        }

        private static int CalcStudentsInSchool(IList<D6Info> list, int typeOu, bool isCity, int begin, int end)
        {
            // The long sum of StudentCount is cast to int, which wraps when the total exceeds
            // int's range unless arithmetic is checked.
            return (int)list.
                    Where(info => info.OuType == typeOu && info.IsCitySchool == isCity && info.StudentCount >= begin && info.StudentCount <= end).
                    Sum(info => info.StudentCount);
        }
        private static bool canDo(int x, int y)
        {
            return x < y;
        }

        /// <summary>
        /// Adds the six columns of every line passed in, so it must run after the twelve range rows
        /// and before anything else is added to Table2.
        /// </summary>
        private D6TableLine2 CalculateSumStrTable2(IList<D6TableLine2> list)
        {
            var res = new D6TableLine2
            {
                Title = nameRowTable2[12],
                Number = 13,
            };
            foreach (var line in list)
            {
                res.Col3 += line.Col3;
                res.Col4 += line.Col4;
                res.Col5 += line.Col5;
                res.Col6 += line.Col6;
                res.Col7 += line.Col7;
                res.Col8 += line.Col8;
            }
            return res;
        }

        /// <summary>
        /// Inclusive class-count ranges for Table2 rows 1-12, indexed by line - 1. They are
        /// contiguous from 0, so each ClassCount from 0 to 1000 falls in exactly one row.
        /// </summary>
        private readonly IList<int[]> table2diap = new List<int[]>
            {
                new[] {0, 4},
                new[] {5, 6},
                new[] {7, 10},
                new[] {11, 13},
                new[] {14, 16},
                new[] {17, 19},
                new[] {20, 22},
                new[] {23, 25},
                new[] {26, 29},
                new[] {30, 33},
                new[] {34, 37},
                new[] {38, 1000}
            };

        /// <summary>
        /// Only basic and full schools are counted; beginner schools and any other OuType value are
        /// skipped. Col5 and Col8 total the city/rural pairs before them. A rural full school with
        /// 12 classes adds 1 to Col7 and Col8 of row 4.
        /// </summary>
        private void CalculateStrTable2(D6Report report, int line)
        {
            var res = new D6TableLine2
            {
                Title = nameRowTable2[line - 1],
                Number = line,
            };
            foreach (var info in report.InfoList)
            {
                if (info.ClassCount >= table2diap[line - 1][0] && info.ClassCount <= table2diap[line - 1][1])
                {
                    if (info.OuType == D6OuType.BasicSchool)
                    {
                        res.Col5 += 1;
                        if (info.IsCitySchool)
                            res.Col3 += 1;
                        else
                            res.Col4 += 1;
                    }
                    if (info.OuType == D6OuType.FullSchool)
                    {
                        res.Col8 += 1;
                        if (info.IsCitySchool)
                            res.Col6 += 1;
                        else
                            res.Col7 += 1;
                    }
                }
            }
            report.Table2.Add(res);
        }

        /// <summary>
        /// Used for every D6TableLine1 total. Title and number come from the caller because the
        /// total sits at row 6 in table 1 and at row 3 in tables 31-43.
        /// </summary>
        private static D6TableLine1 CalculateSumStrTable(IList<D6TableLine1> list, string title, int number)
        {
            var res = new D6TableLine1
            {
                Title = title,
                Number = number,
            };
            foreach (var line in list)
            {
                res.Col3 += line.Col3;
                res.Col4 += line.Col4;
                res.Col5 += line.Col5;
                res.Col6 += line.Col6;
                res.Col7 += line.Col7;
                res.Col8 += line.Col8;
                res.Col9 += line.Col9;
                res.Col10 += line.Col10;
                res.Col11 += line.Col11;
                res.Col12 += line.Col12;
                res.Col13 += line.Col13;
                res.Col14 += line.Col14;
            }
            return res;
        }

        /// <summary>
        /// Indexed by row number minus one; the last entry titles the total row.
        /// </summary>
        private readonly string[] nameRowTable1 = { "c 1-им классом",
                                                    "с 2-мя классами",
                                                    "с 3-мя классами",
                                                    "с 4-мя классами",
                                                    "с 5-ю и более классами",
                                                    "Итого(сумма стр.01-05)"};

        private readonly string[] nameRowTable2 = { " до 5 классов",
                                                    " 5- 6 классов",
                                                    " 7-10 классов",
                                                    "11-13 классов",
                                                    "14-16 классов",
                                                    "17-19 классов",
                                                    "20-22 классов",
                                                    "23-25 классов",
                                                    "26-29 классов",
                                                    "30-33 классов",
                                                    "34-37 классов",
                                                    "38 и более классов",
                                                    "Итого(сумма стр.01-12)"};

        private readonly string[] nameRowTable3 = { "Городские поселения",
                                                   "Сельская местность",
                                                   "Итого(сумма стр.01-02)"};

        /// <summary>
        /// Each beginner school lands in at most one row, chosen by ClassCount capped at 5: 7
        /// classes gives row 5, and 0 classes matches no row. Teacher count 1, 2 or other picks
        /// Col3/4/5 for city and Col7/8/9 for rural. Col6 and Col10 total city and rural, Col11-13
        /// total by teacher count, and Col14 totals the row.
        /// </summary>
        private void CalculateStrTable1(D6Report report, int line)
        {
            var res = new D6TableLine1();
            res.Title = nameRowTable1[line - 1];
            res.Number = line;
            long val;
            foreach (var info in report.InfoList)
            {
                val = info.ClassCount > 5 ? 5 : info.ClassCount;
                if (val == line && info.OuType == D6OuType.BeginnerSchool)
                {
                    if (info.TeacherCount == 1)
                    {
                        if (info.IsCitySchool)
                        {
                            res.Col3 += 1;
                            res.Col6 += 1;
                        }
                        else
                        {
                            res.Col7 += 1;
                            res.Col10 += 1;
                        }
                        res.Col11 += 1;
                    }
                    else if (info.TeacherCount == 2)
                    {
                        if (info.IsCitySchool)
                        {
                            res.Col4 += 1;
                            res.Col6 += 1;
                        }
                        else
                        {
                            res.Col8 += 1;
                            res.Col10 += 1;
                        }
                        res.Col12 += 1;
                    }
                    else
                    {
                        // Only beginner schools with at least one class reach this branch, each in
                        // one row only, so a school adds to at most one counter. Counts of 0, 3 or
                        // 4 teachers add to none.
                        if (info.TeacherCount >= 5 && info.TeacherCount <= 7)
                            report.AddPar07 += 1;
                        if (info.TeacherCount >= 8 && info.TeacherCount <= 9)
                            report.AddPar08 += 1;
                        if (info.TeacherCount >= 10)
                            report.AddPar09 += 1;

                        if (info.IsCitySchool)
                        {
                            res.Col5 += 1;
                            res.Col6 += 1;
                        }
                        else
                        {
                            res.Col9 += 1;
                            res.Col10 += 1;
                        }
                        res.Col13 += 1;
                    }
                    res.Col14 += 1;
                }
            }
            report.Table1.Add(res);
        }

        /// <summary>
        /// Integer codes stored in D6Info.OuType and matched against the typeOu arguments 1, 2 and
        /// 3 used for tables 31-43.
        /// </summary>
        private struct D6OuType
        {
            public const int FullSchool = 3;
            public const int BasicSchool = 2;
            public const int BeginnerSchool = 1;

        }

        /// <summary>
        /// Records problems in report.Errors instead of stopping, so a school with errors still
        /// enters InfoList with whatever fields could be filled.
        /// </summary>
        private D6Info CalculateInfo(Ou ou, D6Report report, StudyYear studyYear)
        {
            var res = new D6Info();
            res.IsCitySchool = ou.Passport.SettlementType.IsCity();
            res.StudentCount = GetCountOfStudentsInOu(ou.Id, studyYear.GosReportDate);
            var studyPlan = StudyPlanDao.Get(ou.Id, report.StudyYear.Id);
            if (studyPlan == null)
            {
                var mess = string.Format("В {0} нет данных по текущему уч.году (отсутстсвует учебный план)", ou.OuShortName);
                report.Errors.AddError(new ReportError(ReportErrorType.Error, mess, new DtoIdentified(ou.Id), DbErrorType.StudyPlanNotExist));
            }
            else
                res.ClassCount = SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(studyPlan.Id, ClassType.First, ClassType.Complekt_11_11456);
            res.OuKod = ou.KiasuoCode;
            if (!ou.IsPassportFilled())
            {
                var mess = string.Format("{0} некорректно задан тип/вид ОУ ", ou.OuShortName);
                report.Errors.AddError(new ReportError(ReportErrorType.Error, mess, new DtoIdentified(ou.Id), DbErrorType.NotExistsOuType));
            }
            else
            {
                // The checks are not exclusive: when more than one holds, the last matching one
                // wins, and when none holds OuType keeps its initial value.
                if (ou.IsFullSchool())
                    res.OuType = D6OuType.FullSchool;
                if (ou.IsBasicSchool())
                    res.OuType = D6OuType.BasicSchool;
                if (ou.IsBeginnerSchool())
                    res.OuType = D6OuType.BeginnerSchool;
            }
            // Teachers are counted at the report date plus five hours, while students and classes
            // use the report date itself.
            res.TeacherCount = OuDao.GetCountTeacherInOu(ou, studyYear.GosReportDate.AddHours(5));
            // Skipped without a plan, because the small-class count is keyed by the plan's id.
            if (studyPlan != null)
                res.ClassComplectLess15 = CalculateClassComplectLess15(studyPlan, studyYear);
            return res;
        }

        /// <summary>
        /// Counts distinct enrolment records of the Ou active on date whose student also has a
        /// placement active on date in a class with EducationFormType 0 and no correction type. A
        /// student placed in two such classes is still counted once.
        /// </summary>
        public long GetCountOfStudentsInOu(long ouId, DateTime date)
        {
            return
                (long)
                session.CreateQuery
                    (@"
select count(distinct sio.Id) 
from StudentInOu sio, StudentInClass sic
where sio.Ou.Id=:ouId and :date between sio.Period.BeginDate
 and sio.Period.EndDate and sio.Student = sic.Student
 and :date between sic.Period.BeginDate and sic.Period.EndDate 
 and sic.SchoolClass.EducationFormType = 0
 and sic.SchoolClass.CorrectionType is null
")
                        .SetParameter("date", date)
                        .SetParameter("ouId", ouId)
                        .UniqueResult();
        }

        /// <summary>
        /// Counts complects with fewer than 15 distinct students, then adds classes outside every
        /// complect that have fewer than 15 placements. Every class of every found complect is
        /// excluded, even from complects of 15 or more. Complect A with 12 students, complect B
        /// with 20 and a loose class of 10 give 1 + 1 = 2.
        /// </summary>
        private long CalculateClassComplectLess15(StudyPlan studyPlan, StudyYear studyYear)
        {
            long result = 0;
            var ccIds = GetClassComplectsWithStudentCounts(studyPlan.Id, studyYear.GosReportDate);
            // Посчитаем комплекты с количеством зачисленных учеников менее 15 и соберём все классы, входящие в комплекты.
            var excludedClasses = new List<SchoolClass>();
            foreach (var ccLess15 in ccIds)
            {
                if (ccLess15.Value < 15)
                    ++result;
                // One Get per complect, so each complect found costs one load.
                var classComplect = ClassComplectDao.Get(ccLess15.Key);
                excludedClasses.AddRange(classComplect.Classes);
            }

            var ids = excludedClasses.Select(t => t.Id).ToArray();
            // Теперь найдем классы, не входящие в комплекты, с количеством учеников менее 15.
            result += GetCountDayNonCorrectionClassesWithStudentCountLess15(studyPlan.Id, studyYear.GosReportDate, ids);

            return result;
        }

        private long GetCountDayNonCorrectionClassesWithStudentCountLess15(long studyPlanId, DateTime date, ICollection excludeIds)
        {
            // The id filter is spliced in only when ids exist, so an empty list is never bound to
            // the IN clause.
            string query = string.Format(@"
select sc.Id
from SchoolClass sc, StudentInClass sic
where sc.StudyPlan.Id=:spId
 and sc.CorrectionType is null
 and sc.EducationFormType = :type
 {0}
 and sic.SchoolClass = sc
 and :date between sic.Period.BeginDate and sic.Period.EndDate
 group by sc.Id
 having count(sic.Id) < 15", excludeIds.Count > 0 ? "and sc.Id not in (:ids)" : string.Empty);

            var iq = session.CreateQuery(query)
              .SetParameter("spId", studyPlanId)
              .SetParameter("date", date)
              .SetParameter("type", EducationFormType.Day);
            if (excludeIds.Count > 0)
            {
                iq.SetParameterList("ids", excludeIds);
            }
            // Each returned id is one class with fewer than 15 active placements; count(sic.Id)
            // counts placements, not distinct students, and a class with no active placement is
            // not returned.
            return iq.List<long>().Count;
        }

        /// <summary>
        /// Maps complect id to the number of distinct students placed on date in any of its
        /// classes, so a student in two classes of one complect counts once; complects with no such
        /// student are absent from the map.
        /// </summary>
        private IDictionary<long, long> GetClassComplectsWithStudentCounts(long studyPlanId, DateTime date)
        {
            return (IDictionary<long, long>)session.CreateQuery(@"
select cc.Id, count(distinct sic.Student.Id)
from ClassComplect cc, StudentInClass sic
where cc.StudyPlan.Id=:spId
 and sic.SchoolClass in elements(cc.Classes)
 and :date between sic.Period.BeginDate and sic.Period.EndDate
 group by cc.Id
")
     .SetParameter("spId", studyPlanId)
     .SetParameter("date", date)
     .List<Object[]>().ToDictionary(t => (long)t[0], t => (long)t[1]);
        }
    }
}
