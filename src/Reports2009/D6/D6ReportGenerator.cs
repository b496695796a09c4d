/*
 * Builds the D6 report from a list of institutions on a given date, and adds several such reports
 * together. DoGenerate turns each institution that is neither a correction nor an evening school
 * into a DtoD6Info through CalculateInfo, which queries student, class, complect and teacher
 * counts and writes data errors into the report; institutions with no students are then dropped.
 * The remaining infos feed the table builders: Table1 counts beginner schools by class and teacher
 * count, Table2 counts basic and full schools by class count, and Tables 3x and 4x count schools
 * and students in student-count bands. Each table ends with a total row, and Sum adds the reports
 * of several areas row by row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D6;
using Contracts.Services;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Dao.Linq;
using DB.Objects;
using NHibernate;
using NHibernate.Linq;

namespace DB.Reports2009.D6
{
    public class D6ReportGenerator : Report2009Generator
    {
        /// <summary>
        /// Collaborators are injected through these setters and read only inside the class;
        /// CalculateInfo and CalculateClassComplectLess15 need them set before DoGenerate runs.
        /// </summary>
        public ISchoolClassService SchoolClassService { private get; set; }
        public IStudyPlanDao StudyPlanDao { private get; set; }
        public IClassComplectDao ClassComplectDao { private get; set; }
        public ISchoolClassDao SchoolClassDao { private get; set; }

        /// <summary>
        /// Flattened pairs of inclusive student-count bounds, read two at a time by
        /// CalculateStrTable3 and CalculateStrTable4. The first pair, 0 to Int32.MaxValue, matches
        /// every school and fills Col3 as the row total. The bands after it are contiguous, so each
        /// school falls into exactly one. This array holds 12 pairs and fills Col3 through Col14.
        /// </summary>
        private readonly int[] diapozon1 = new[]
                                               {
                                                   0,
                                                   Int32.MaxValue,
                                                   0, 9,
                                                   10, 14,
                                                   15, 20,
                                                   21, 29,
                                                   30, 40,
                                                   41, 60,
                                                   61, 100,
                                                   101, 120,
                                                   121, 180,
                                                   181, 280,
                                                   281, Int32.MaxValue
                                               };

        /// <summary>
        /// Band pairs for basic schools: 8 pairs, so only Col3 through Col10 get values. After
        /// Col10 the index reaches 16, which fails CanDo against the limit of 15, so Col11 to Col14
        /// keep their defaults.
        /// </summary>
        private readonly int[] diapozon2 = new[]
                                               {
                                                   0,
                                                   Int32.MaxValue,
                                                   0, 40,
                                                   41, 100,
                                                   101, 200,
                                                   201, 280,
                                                   281, 400,
                                                   401, 640,
                                                   641, Int32.MaxValue
                                               };

        /// <summary>
        /// Band pairs for full schools: 11 pairs, filling Col3 through Col13. For Col14 the index
        /// would be 22, which fails CanDo against the limit of 21.
        /// </summary>
        private readonly int[] diapozon3 = new[]
                                               {
                                                   0,
                                                   Int32.MaxValue,
                                                   0, 100,
                                                   101, 200,
                                                   201, 280,
                                                   281, 400,
                                                   401, 640,
                                                   641, 880,
                                                   881, 1120,
                                                   1121, 1360,
                                                   1361, 1600,
                                                   1601, Int32.MaxValue
                                               };

        /// <summary>
        /// Integer codes stored in DtoD6Info.OuType by CalculateInfo and matched by every table
        /// builder.
        /// </summary>
        private struct D6OuType
        {
            public const int FullSchool = 3;
            public const int BasicSchool = 2;
            public const int BeginnerSchool = 1;
        }


        /// <summary>
        /// Fills a new DtoD6Report for the given institutions and date. When the list is empty the
        /// report comes back with empty tables and no InfoList or Table3Spravka; Sum depends on
        /// that empty Table1 to skip such reports.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList,
                                                StudyYear year, DateTime date)
        {
           
            DtoD6Report result = new DtoD6Report
                                     {
                                         StudyYear = year.ToDto(),
                                         Table1 = new List<DtoD6TableLine1>(),
                                         Table2 = new List<DtoD6TableLine2>(),
                                         Table31 = new List<DtoD6TableLine1>(),
                                         Table32 = new List<DtoD6TableLine1>(),
                                         Table33 = new List<DtoD6TableLine1>(),
                                         Table41 = new List<DtoD6TableLine1>(),
                                         Table42 = new List<DtoD6TableLine1>(),
                                         Table43 = new List<DtoD6TableLine1>()
                                     };
            
            if (ouList.Count == 0)
                return result;

            // The query is lazy, so CalculateInfo runs its database queries and records its errors
            // for every institution that passes the first filter, even those later dropped for
            // having no students. Only ToList triggers that work.
            result.InfoList = ouList
                .Where(t => !t.IsCorrectionSchool && !t.IsEveningSchool)
                .Select(t => CalculateInfo(t, result, date))
                .Where(t => t.StudentCount > 0)
                .OrderBy(t => t.OuKod)
                .ToList();

            // Each per-school count was computed in CalculateInfo; a school with no study plan
            // adds nothing here.
            result.ClassComplectLess15 = result.InfoList.Sum(t => t.ClassComplectLess15);

            for (int i = 1; i <= 5; i++)
                CalculateStrTable1(result, i);
            result.Table1.Add(CalculateSumStrTable(result.Table1, nameRowTable1[5], 6));

            // Twelve class-count ranges from table2Diap become rows 1 to 12, and row 13 totals
            // them.
            for (int i = 1; i <= 12; i++)
                CalculateStrTable2(result, i);
            result.Table2.Add(CalculateSumStrTable2(result.Table2));

           

            // For every school type, row 1 is city schools, row 2 is rural schools, and row 3
            // totals the two. Each type is paired with its own band array, so the three tables
            // have different column layouts.
            result.Table31.Add(CalculateStrTable3(result.InfoList, 1, D6OuType.BeginnerSchool, true, diapozon1));
            result.Table31.Add(CalculateStrTable3(result.InfoList, 2, D6OuType.BeginnerSchool, false, diapozon1));
            result.Table31.Add(CalculateSumStrTable(result.Table31, nameRowTable3[2], 3));

            result.Table32.Add(CalculateStrTable3(result.InfoList, 1, D6OuType.BasicSchool, true, diapozon2));
            result.Table32.Add(CalculateStrTable3(result.InfoList, 2, D6OuType.BasicSchool, false, diapozon2));
            result.Table32.Add(CalculateSumStrTable(result.Table32, nameRowTable3[2], 3));

            result.Table33.Add(CalculateStrTable3(result.InfoList, 1, D6OuType.FullSchool, true, diapozon3));
            result.Table33.Add(CalculateStrTable3(result.InfoList, 2, D6OuType.FullSchool, false, diapozon3));
            result.Table33.Add(CalculateSumStrTable(result.Table33, nameRowTable3[2], 3));

            // The reference block uses the whole InfoList, whatever type each school has.
            result.Table3Spravka = GetTable3Spravka(result.InfoList);

            // Same row layout as Tables 3x, but each cell holds the sum of the students in the
            // matching schools rather than a count of schools.
            result.Table41.Add(CalculateStrTable4(result.InfoList, 1, D6OuType.BeginnerSchool, true, diapozon1));
            result.Table41.Add(CalculateStrTable4(result.InfoList, 2, D6OuType.BeginnerSchool, false, diapozon1));
            result.Table41.Add(CalculateSumStrTable(result.Table41, nameRowTable3[2], 3));

            result.Table42.Add(CalculateStrTable4(result.InfoList, 1, D6OuType.BasicSchool, true, diapozon2));
            result.Table42.Add(CalculateStrTable4(result.InfoList, 2, D6OuType.BasicSchool, false, diapozon2));
            result.Table42.Add(CalculateSumStrTable(result.Table42, nameRowTable3[2], 3));

            result.Table43.Add(CalculateStrTable4(result.InfoList, 1, D6OuType.FullSchool, true, diapozon3));
            result.Table43.Add(CalculateStrTable4(result.InfoList, 2, D6OuType.FullSchool, false, diapozon3));
            result.Table43.Add(CalculateSumStrTable(result.Table43, nameRowTable3[2], 3));

            return result;
        }

        /// <summary>
        /// Returns reference rows 04 to 07. Row 04 counts all infos. Row 05 counts city schools
        /// with fewer than 150 pupils in class types Td and Th. Row 06 counts rural schools with
        /// fewer than 84 such pupils. Both comparisons are strict, so a city school with exactly
        /// 150 is not counted.
        /// </summary>
        private static List<DtoD6Table3Spravka> GetTable3Spravka(
            IList<DtoD6Info> d6Infos)
        {
            
            var result = new List<DtoD6Table3Spravka>
                             {
                                 new DtoD6Table3Spravka
                                     {
                                         Text = @"Общее число общеобразовательных учреждений",
                                         RowNum = "04",
                                         Value = d6Infos.Count,
                                         Measurement = "ед."
                                     },
                                 new DtoD6Table3Spravka
                                     {
                                         Text = "Число общеобразовательных учреждений с числом учащихся \r\nв 10-11(12) классах менее 150 человек в городской местности",
                                         RowNum = "05",
                                         Value = d6Infos.Count(info => info.IsCitySchool && info.StudentCountInHighClasses < 150),
                                         Measurement = "чел"
                                     },
                                 new DtoD6Table3Spravka
                                     {
                                         Text = "Число общеобразовательных учреждений с числом учащихся \r\nв 10-11(12) классах менее 84 человек в сельской местности",
                                         RowNum = "06",
                                         Value = d6Infos.Count(info => !info.IsCitySchool && info.StudentCountInHighClasses < 84),
                                         Measurement = "чел"
                                     }
                             };

            // Row 07 is built by DtoD6Table3Spravka.Sum from the rows numbered 05 and 06, picked
            // by their RowNum, so renumbering those rows changes what goes into row 07.
            result.Add(DtoD6Table3Spravka.Sum(
                "Число общеобразовательных учреждений с числом учащихся \r\nв 10-11(12) классах менее 150 человек в городской местности и \r\nменее 84 человек в сельской местности (сумма строк 05 и 06)",
                "07",
                result.Where(data => new[] {"05", "06"}.Contains(data.RowNum))
                ));

            return result;
        }

        /// <summary>
        /// Fills one row of Tables 3x: each column counts the schools of the given type and
        /// locality whose StudentCount lies in the next pair of bend. The index advances by 2 per
        /// column. Because n picks the title from nameRowTable3, it is expected to be 1 or 2.
        /// </summary>
        private DtoD6TableLine1 CalculateStrTable3(IList<DtoD6Info> list, int n,
            int typeOu, bool isCity, int[] bend)
        {
            DtoD6TableLine1 dto = new DtoD6TableLine1
            {
                Title = nameRowTable3[n - 1],
                Number = n.ToString()
            };
            int count = 0;
            // The last valid index in bend. CanDo compares the start index of a pair against it,
            // so a pair is read only while both of its entries exist.
            int maxCount = bend.Length - 1;
            dto.Col3 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col4 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col5 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col6 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col7 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col8 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col9 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col10 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            // The first eight columns are read without checks, so every band array must hold at
            // least 16 entries.
            if (CanDo(count, maxCount))
                dto.Col11 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col12 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col13 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col14 = CalcCountSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            return dto;
        }

        /// <summary>
        /// Same walk over bend as CalculateStrTable3, but each cell is the sum of StudentCount over
        /// the matching schools.
        /// </summary>
        private DtoD6TableLine1 CalculateStrTable4(IList<DtoD6Info> list, int n,
            int typeOu, bool isCity, int[] bend)
        {
            DtoD6TableLine1 dto = new DtoD6TableLine1
            {
                Title = nameRowTable3[n - 1],
                Number = n.ToString()
            };
            int count = 0;
            // With diapozon2 (16 entries) maxCount is 15, so after Col10 the checks stop reading.
            // With diapozon1 (24 entries) all twelve columns are filled.
            int maxCount = bend.Length - 1;
            dto.Col3 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col4 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col5 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col6 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col7 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col8 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col9 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            dto.Col10 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col11 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col12 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col13 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            count += 2;
            if (CanDo(count, maxCount))
                dto.Col14 = CalcStudentsInSchool(list, typeOu, isCity, bend[count], bend[count + 1]);
            return dto;
        }



        /// <summary>
        /// Both bounds are inclusive. For example, with begin 10 and end 14 a school of 14 students
        /// is counted and one of 15 is not; the 15-student school falls into the next band, 15 to
        /// 20.
        /// </summary>
        private static int CalcCountSchool(IList<DtoD6Info> list, int typeOu, bool isCity,
            int begin, int end)
        {
            return list.Count(info => info.OuType == typeOu
                && info.IsCitySchool == isCity
                && info.StudentCount >= begin
                && !(info.StudentCount > end));
        }

        /// <summary>
        /// Uses the same filter as CalcCountSchool, but adds up StudentCount instead of counting
        /// schools, and the long sum is narrowed to int.
        /// </summary>
        private static int CalcStudentsInSchool(IList<DtoD6Info> list, int typeOu, bool isCity,
            int begin, int end)
        {
            return (int) list.Where(info => info.OuType == typeOu
                && info.IsCitySchool == isCity
                && info.StudentCount >= begin
                && !(info.StudentCount > end)).Sum(info => info.StudentCount);
        }

        /// <summary>
        /// True while the pair starting at index x still fits below the last index y.
        /// </summary>
        private static bool CanDo(int x, int y)
        {
            return x < y;
        }


        /// <summary>
        /// Inclusive ranges of ClassWithComplectsCount for rows 1 to 12 of Table2. They are
        /// contiguous, so any non-negative count fits exactly one row; for example, 12 classes goes
        /// to row 4 (11 to 13).
        /// </summary>
        private readonly IList<int[]> table2Diap = new List<int[]>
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
                                                            new[] {38, Int32.MaxValue}
                                                        };

        #region Table 2

        /// <summary>
        /// Adds up Col3 to Col8 of every row passed in, giving row 13 of Table2. It is called after
        /// the twelve rows are in place, so the rows it sums are exactly those.
        /// </summary>
        private DtoD6TableLine2 CalculateSumStrTable2(IList<DtoD6TableLine2> list)
        {
            DtoD6TableLine2 dto = new DtoD6TableLine2
                {
                    Title = nameRowTable2[12],
                    Number = "13"
                };
            foreach (var item in list)
            {
                dto.Col3 += item.Col3;
                dto.Col4 += item.Col4;
                dto.Col5 += item.Col5;
                dto.Col6 += item.Col6;
                dto.Col7 += item.Col7;
                dto.Col8 += item.Col8;
            }
            return dto;
        }
        /// <summary>
        /// Builds one row of Table2. Basic schools go to Col3 (city) or Col4 (rural), with Col5 as
        /// their total. Full schools go to Col6 or Col7, with Col8 as their total. Beginner
        /// schools, and schools with no recognised type, match neither branch and are not counted.
        /// </summary>
        private void CalculateStrTable2(DtoD6Report report, int line)
        {
            DtoD6TableLine2 dto = new DtoD6TableLine2
            {
                Title = nameRowTable2[line - 1],
                Number = line.ToString()
            };
            foreach (DtoD6Info info in report.InfoList)
            {
                // Line is 1-based, so table2Diap[line - 1] gives its range. A school with no study
                // plan keeps the DTO's initial ClassWithComplectsCount.
                if (info.ClassWithComplectsCount >= table2Diap[line - 1][0]
                    && info.ClassWithComplectsCount <= table2Diap[line - 1][1])
                {
                    if (info.OuType == D6OuType.BasicSchool)
                    {
                        dto.Col5 += 1;
                        if (info.IsCitySchool)
                            dto.Col3 += 1;
                        else
                            dto.Col4 += 1;
                    }
                    if (info.OuType == D6OuType.FullSchool)
                    {
                        dto.Col8 += 1;
                        if (info.IsCitySchool)
                            dto.Col6 += 1;
                        else
                            dto.Col7 += 1;
                    }
                }
            }
            report.Table2.Add(dto);
        }
        #endregion
        /// <summary>
        /// Adds up all twelve columns of the given rows into a new total row with the given title
        /// and number. Columns left unset in the band rows contribute only their initial values.
        /// </summary>
        private static DtoD6TableLine1 CalculateSumStrTable(IList<DtoD6TableLine1> list, string title, int number)
        {
            DtoD6TableLine1 dto = new DtoD6TableLine1
            {
                Title = title,
                Number = number.ToString()
            };
            foreach (var item in list)
            {
                dto.Col3 += item.Col3;
                dto.Col4 += item.Col4;
                dto.Col5 += item.Col5;
                dto.Col6 += item.Col6;
                dto.Col7 += item.Col7;
                dto.Col8 += item.Col8;
                dto.Col9 += item.Col9;
                dto.Col10 += item.Col10;
                dto.Col11 += item.Col11;
                dto.Col12 += item.Col12;
                dto.Col13 += item.Col13;
                dto.Col14 += item.Col14;
            }
            return dto;
        }

        /// <summary>
        /// Builds one row of Table1 from beginner schools whose class count, capped at 5, equals
        /// line. A school with no classes matches no row. Col3 to Col5 count city schools with 1,
        /// 2, or another number of teachers, and Col7 to Col9 count the same for rural schools.
        /// Col6 and Col10 are the city and rural totals, Col11 to Col13 are totals by teacher
        /// count, and Col14 counts all schools. For example, a rural school with 7 classes and 2
        /// teachers lands in row 5, in Col8, Col10, Col12 and Col14.
        /// </summary>
        private void CalculateStrTable1(DtoD6Report report, int line)
        {
            DtoD6TableLine1 dto = new DtoD6TableLine1();
            dto.Title = nameRowTable1[line - 1];
            dto.Number = line.ToString();
            foreach (DtoD6Info info in report.InfoList)
            {
                // Any count above 5 becomes 5, so row 5 takes every school with five or more
                // classes.
                long classCount = info.ClassCount > 5 ? 5 : info.ClassCount;
                if (classCount == line && info.OuType == D6OuType.BeginnerSchool)
                {
                    switch (info.TeacherCount)
                    {
                        case 1:
                            if (info.IsCitySchool)
                            {
                                dto.Col3 += 1;
                                dto.Col6 += 1;
                            }
                            else
                            {
                                dto.Col7 += 1;
                                dto.Col10 += 1;
                            }
                            dto.Col11 += 1;
                            break;
                        case 2:
                            if (info.IsCitySchool)
                            {
                                dto.Col4 += 1;
                                dto.Col6 += 1;
                            }
                            else
                            {
                                dto.Col8 += 1;
                                dto.Col10 += 1;
                            }
                            dto.Col12 += 1;
                            break;
                        // This branch catches every teacher count other than 1 and 2, including 0,
                        // 3 and 4.
                        default:
                            // The extra report counters are raised only here, so they count
                            // beginner schools with 5 to 7, 8 to 9, or at least 10 teachers.
                            // Counts of 3 and 4 raise none of them. Each school matches at most
                            // one line, so it is counted once across the five calls.
                            if (info.TeacherCount >= 5 && info.TeacherCount <= 7)
                                report.AddPar07 += 1;
                            if (info.TeacherCount >= 8 && info.TeacherCount <= 9)
                                report.AddPar08 += 1;
                            if (info.TeacherCount >= 10)
                                report.AddPar09 += 1;

                            if (info.IsCitySchool)
                            {
                                dto.Col5 += 1;
                                dto.Col6 += 1;
                            }
                            else
                            {
                                dto.Col9 += 1;
                                dto.Col10 += 1;
                            }
                            dto.Col13 += 1;
                            break;
                    }
                    dto.Col14 += 1;
                }
            }
            report.Table1.Add(dto);
        }

        /// <summary>
        /// Gathers the figures one institution contributes to the tables, on the given date. Data
        /// problems are written to report.Errors and do not stop the run: without a study plan the
        /// class and complect figures stay unset, and with a bad type no OuType is assigned.
        /// </summary>
        private DtoD6Info CalculateInfo(Ou ou, DtoD6Report report, DateTime date)
        {
            DtoD6Info info = new DtoD6Info
                                 {
                                     IsCitySchool = ou.IsCitySchool,
                                     StudentCount = GetCountOfStudentsInOu(ou.Id, date),
                                     StudentCountInHighClasses = session.Linq<StudentInClass>().OnDate(date).InOu(ou)
                                     .ByClassType(ClassType.Td, ClassType.Th).NotCorrectionDayForm().Count()
                                 };
            // The plan is looked up for the report's study year, so StudyYear must already be set
            // on the report.
            StudyPlan studyPlan = StudyPlanDao.Get(ou.Id, report.StudyYear.Id);
            if (studyPlan == null)
            {
                string msg = string.Format(
                    "В {0} нет данных по текущему уч.году (отсутстсвует учебный план)", ou.OuShortName);
                report.Errors.AddError(new ReportError(ReportErrorType.Excay, msg, new DtoIdentified(ou.Id),
                                                              DbErrorType.OuWithoutStudyPlan));
            }
            else
            {
                info.ClassWithComplectsCount = SchoolClassService.GetClassesAndComplectsCountWithOutCorrByRange(studyPlan.Id, ClassType.T0, ClassType.Th);
                info.ClassCount = SchoolClassDao.GetDayClassesWithoutCorrection(studyPlan.Id, ClassType.T0, ClassType.Th).Count;
                info.ClassComplectLess15 = CalculateClassComplectLess15(studyPlan, date);
            }
            info.OuKod = ou.KiasuoCode;
            if (!ou.IsPassportFilled())
            {
                string msg = string.Format("{0} некорректно задан тип/вид ОУ ", ou.OuShortName);
                report.Errors.AddError(new ReportError(ReportErrorType.Excay, msg, new DtoIdentified(ou.Id),
                                                              DbErrorType.InvalidOuType));
            }
            else
            {
                // These checks are independent, so if more than one is true the last one wins: a
                // beginner match overrides basic and full, and basic overrides full.
                if (ou.IsFullSchool())
                    info.OuType = D6OuType.FullSchool;
                if (ou.IsBasicSchool())
                    info.OuType = D6OuType.BasicSchool;
                if (ou.IsBeginnerSchool())
                    info.OuType = D6OuType.BeginnerSchool;
            }
            // Teachers are counted as of the report date. The count drives the columns of Table1
            // and the extra counters.
            info.TeacherCount = OuDao.GetCountTeacherInOu(ou, date);
            return info;
        }

        /// <summary>
        /// Counts the small teaching units in a study plan. Each class complect with fewer than 15
        /// distinct students counts once, and then day classes without a correction type that have
        /// fewer than 15 enrolments are counted, leaving out classes that belong to a complect. For
        /// example, a complect of classes with 6 and 5 students counts 1, and its classes are
        /// excluded; a separate class of 14 adds 1, for a total of 2.
        /// </summary>
        private long CalculateClassComplectLess15(StudyPlan studyPlan, DateTime date)
        {
            long count = 0;
            IDictionary<long, long> totalCounts = GetClassComplectsWithStudentCounts(studyPlan.Id, date);
            var classes = new List<SchoolClass>();
            // Only complects that have students on the date appear in totalCounts, so classes of
            // an empty complect are not excluded from the class count below.
            foreach (var item in totalCounts)
            {
                if (item.Value < 15)
                    count++;
                ClassComplect cc = ClassComplectDao.Get(item.Key);
                classes.AddRange(cc.Classes);
            }
            long[] ids = classes.Select(t => t.Id).ToArray();
            count += GetCountDayNonCorrectionClassesWithStudentCountLess15(studyPlan.Id, date, ids);
            return count;
        }

        /// <summary>
        /// Returns how many day classes without a correction type in the plan have fewer than 15
        /// enrolment rows covering the date, leaving out the given class ids. Because of the inner
        /// join with StudentInClass, classes with no current enrolment are not returned, and so are
        /// not counted.
        /// </summary>
        private long GetCountDayNonCorrectionClassesWithStudentCountLess15(long studyPlanId, DateTime date, ICollection excludeIds)
        {
            string queryStr = string.Format(@"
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
            IQuery query = session.CreateQuery(queryStr)
                .SetParameter("spId", studyPlanId)
                .SetParameter("date", date)
                .SetParameter("type", EducationFormType.Day);
            // The ids parameter is bound only when the clause that names it is present in the
            // query text.
            if (excludeIds.Count > 0)
                query.SetParameterList("ids", excludeIds);
            return query.List<long>().Count();
        }

        /// <summary>
        /// Maps each complect of the plan to the number of distinct students enrolled, on the date,
        /// in any of its classes. Complects with no such enrolment are absent from the result.
        /// Counting distinct students keeps a student who is in two classes of the same complect
        /// from being counted twice.
        /// </summary>
        private IDictionary<long, long> GetClassComplectsWithStudentCounts(long studyPlanId, DateTime date)
        {
            const string query = @"
select cc.Id, count(distinct sic.Student.Id)
from ClassComplect cc, StudentInClass sic
where cc.StudyPlan.Id=:spId
 and sic.SchoolClass in elements(cc.Classes)
 and :date between sic.Period.BeginDate and sic.Period.EndDate
 group by cc.Id
";
            return session.CreateQuery(query)
                .SetParameter("spId", studyPlanId)
                .SetParameter("date", date)
                .List<object[]>()
                .ToDictionary(t => (long)t[0], t => (long)t[1]);
        }

        /// <summary>
        /// Adds reports of several areas into one report. The first report must be a DtoD6Report,
        /// and every report is cast to that type. Rows are added by position, which works because
        /// DoGenerate builds every non-empty report with the same fixed rows: 6 in Table1, 13 in
        /// Table2, and 3 in each of Tables 3x and 4x.
        /// </summary>
        public DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is DtoD6Report);

            // A report of an area without eligible schools has empty tables and adds nothing.
            IList<DtoD6Report> data = reports.Cast<DtoD6Report>().Where(t => t.Table1.Count > 0).ToList();
            // If every report is empty, the first one is returned unchanged.
            if (data.Count == 0) return reports[0];
            // The first non-empty report provides the study year, the row titles, and the starting
            // values for the table rows.
            DtoD6Report first = data.First();

            // The scalar counters are summed over all non-empty reports. The tables start as new
            // lists copied from the first report, so the compound assignments below replace
            // entries in these lists and not in the first report's lists. InfoList and Errors are
            // not carried over.
            DtoD6Report result = new DtoD6Report
            {
                StudyYear = first.StudyYear,
                ClassComplectLess15 = data.Sum(t => t.ClassComplectLess15),
                AddPar07 = data.Sum(t => t.AddPar07),
                AddPar08 = data.Sum(t => t.AddPar08),
                AddPar09 = data.Sum(t => t.AddPar09),
                Table1 = new List<DtoD6TableLine1>(first.Table1),
                Table2 = new List<DtoD6TableLine2>(first.Table2),
                Table31 = new List<DtoD6TableLine1>(first.Table31),
                Table32 = new List<DtoD6TableLine1>(first.Table32),
                Table33 = new List<DtoD6TableLine1>(first.Table33),
                Table3Spravka = first.Table3Spravka.Select((row, i) => DtoD6Table3Spravka.Sum(row.Text, row.RowNum, data.Select(t => t.Table3Spravka[i]))).ToList(),
                Table41 = new List<DtoD6TableLine1>(first.Table41),
                Table42 = new List<DtoD6TableLine1>(first.Table42),
                Table43 = new List<DtoD6TableLine1>(first.Table43)
            };

            // The first report is already in the starting values, so only the rest are added.
            // Total rows are added like any other row, so they stay consistent with the rows they
            // total.
            foreach (DtoD6Report dto in data.Skip(1))
            {
                for (int i = 0; i < dto.Table1.Count; i++)
                    result.Table1[i] += dto.Table1[i];
                for (int i = 0; i < dto.Table2.Count; i++)
                    result.Table2[i] += dto.Table2[i];

                for (int i = 0; i < dto.Table31.Count; i++)
                    result.Table31[i] += dto.Table31[i];
                for (int i = 0; i < dto.Table32.Count; i++)
                    result.Table32[i] += dto.Table32[i];
                for (int i = 0; i < dto.Table33.Count; i++)
                    result.Table33[i] += dto.Table33[i];
                for (int i = 0; i < dto.Table41.Count; i++)
                    result.Table41[i] += dto.Table41[i];
                for (int i = 0; i < dto.Table42.Count; i++)
                    result.Table42[i] += dto.Table42[i];
                for (int i = 0; i < dto.Table43.Count; i++)
                    result.Table43[i] += dto.Table43[i];
            }

            return result;
        }

        /// <summary>
        /// Counts the institution's enrolment records active on the date whose student also has an
        /// active class enrolment in a class of form type 0 with no correction type. DoGenerate
        /// drops institutions for which this is zero, and the count is then used to pick the band
        /// columns in Tables 3x and 4x.
        /// </summary>
        public long GetCountOfStudentsInOu(long ouId, DateTime date)
        {
            const string query =
                @"
select count(distinct sio.Id) 
from StudentInOu sio, StudentInClass sic
where sio.Ou.Id=:ouId and :date between sio.Period.BeginDate
 and sio.Period.EndDate and sio.Student = sic.Student
 and :date between sic.Period.BeginDate and sic.Period.EndDate 
 and sic.SchoolClass.EducationFormType = 0
 and sic.SchoolClass.CorrectionType is null
";
            return session.CreateQuery(query)
                .SetParameter("date", date)
                .SetParameter("ouId", ouId)
                .UniqueResult<long>();
        }


        /// <summary>
        /// Row titles of Table1, taken by line - 1. The sixth entry is the title of the total row.
        /// </summary>
        private readonly string[] nameRowTable1 = new[]
                                            {"c 1-им классом", "с 2-мя классами", "с 3-мя классами", "с 4-мя классами", "с 5-ю и более классами", "Итого(сумма стр.01-05)"};

        /// <summary>
        /// Titles of the twelve Table2 ranges, in the same order as table2Diap, followed by the
        /// total row at index 12.
        /// </summary>
        private readonly string[] nameRowTable2 = new[]
                                            {" до 5 классов", " 5- 6 классов", " 7-10 классов", "11-13 классов", "14-16 классов", "17-19 классов", "20-22 классов", "23-25 классов",
                                             "26-29 классов", "30-33 классов", "34-37 классов", "38 и более классов", "Итого(сумма стр.01-12)"};

        /// <summary>
        /// Titles for the city row, the rural row and the total row, shared by Tables 3x and 4x.
        /// </summary>
        private readonly string[] nameRowTable3 = new[]
                                            {"Городские поселения", "Сельская местность", "Итого(сумма стр.01-02)"};
    }
}
