/*
 * Builds table 1 of the D-8 report for a list of schools and a study year: four rows, each
 * counting schools, classes and pupils for a range of class types. Both Fill overloads send the
 * same numbers through the shared generic Calculate and differ only in the row type they create,
 * so a change to the counting reaches both report formats. Each row runs its own queries on the
 * given session, three per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.D8;
using Contracts.DTO.Reports2009.D8;
using Contracts.DTO.StudyYear;
using DB.Dao.Linq;
using DB.Objects;
using NHibernate;
using NHibernate.Linq;

namespace DB
{
    /// <summary>
    /// Table 1 of the D-8 report: schools, classes and pupils of the 10-11 (12) classes, in total
    /// and by class. Day classes without a correction type are counted on the state report date of
    /// the year. Serves both the D-8 report and the D-8 (2009) report.
    /// </summary>
    public static class D8Table1Calculator
    {
        public static void Fill(D8SerializableData report, ISession session, StudyYear year, List<Ou> ous)
        {
            // Replaces any table already in the report; the lambda only maps the five computed
            // values onto the D-8 row type.
            report.Table1 = Calculate(session, year, ous,
                                      (text, rowNum, ouCount, classesCount, studentsCount) => new Table1Row
                                          {
                                              Text = text,
                                              RowNum = rowNum,
                                              OuCount = ouCount,
                                              ClassesCount = classesCount,
                                              StudentsCount = studentsCount
                                          });
        }

        public static void Fill(DtoD8Report report, ISession session, StudyYear year, List<Ou> ous)
        {
            // Same computation as the other overload, with the row type of the D-8 (2009) DTO.
            report.Table1 = Calculate(session, year, ous,
                                      (text, rowNum, ouCount, classesCount, studentsCount) => new D8Table1Row
                                          {
                                              Text = text,
                                              RowNum = rowNum,
                                              OuCount = ouCount,
                                              ClassesCount = classesCount,
                                              StudentsCount = studentsCount
                                          });
        }

        private static List<TRow> Calculate<TRow>(ISession session, StudyYear year, List<Ou> ous,
                                                  Func<string, string, int, int, int, TRow> newRow)
        {
            // Row numbers are fixed strings in this order; row 01 spans class types 10 to 12,
            // while rows 02-04 pass one type as both ends of the range.
            return new List<TRow>
                       {
                           CalculateRow("10-11 (12) классы – всего", "01", session, year, ous, ClassType._10, ClassType._12, newRow),
                           CalculateRow("10 классы", "02", session, year, ous, ClassType._10, ClassType._10, newRow),
                           CalculateRow("11 классы", "03", session, year, ous, ClassType._11, ClassType._11, newRow),
                           CalculateRow("12 классы", "04", session, year, ous, ClassType._12, ClassType._12, newRow)
                       };
        }

        /// <summary>
        /// OuCount is the number of distinct schools that have a class in the range.
        /// </summary>
        private static TRow CalculateRow<TRow>(string text, string rowNum, ISession session, StudyYear year, List<Ou> ous,
                                               ClassType min, ClassType max,
                                               Func<string, string, int, int, int, TRow> newRow)
        {
            // Every query of the row uses this one date, so schools, classes and pupils are
            // counted at the same moment.
            var date = year.GosReportDate;
            // Left as an unexecuted query: it runs twice below, once for the school ids and once
            // for the class count.
            IQueryable<SchoolClass> classes = session
                .Linq<SchoolClass>()
                .OnDate(date)
                .InOus(ous)
                .NotCorrectionDayForm()
                .ByClassType(min, max);
            // Same filter chain as the class query, applied to pupil-in-class records, so pupils
            // come from the same selection; Count runs it at once.
            var studentsCount = session
                .Linq<StudentInClass>()
                .OnDate(date)
                .InOus(ous)
                .NotCorrectionDayForm()
                .ByClassType(min, max)
                .Count();
            // Schools are the distinct Ou ids of the selected classes, fetched and counted in
            // memory: two classes in school A and one in school B give OuCount 2 and ClassesCount
            // 3.
            return newRow(text, rowNum,
                          classes.Select(sc => sc.StudyPlan.Ou.Id).Distinct().ToList().Count,
                          classes.Count(),
                          studentsCount);
        }
    }
}
