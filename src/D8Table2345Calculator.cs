/*
 * Builds tables 2 to 5 of the D-8 report: for each profile in the profiles array it counts the
 * classes and pupils within a range of class types, and the four tables differ only in that range.
 * Both Fill overloads run the same generic Calculate with a factory for their own row type. Each
 * table makes two count queries per profile, so the fourteen profiles give 28 queries per table
 * and 112 per Fill call, all on the given session.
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
    /// Tables 2-5 of the D-8 report: classes and pupils by profile of study, one row per profile.
    /// Table 2 covers the 10-11 (12) classes together, tables 3, 4 and 5 the 10th, 11th and 12th
    /// classes. Day classes without a correction type are counted on the state report date of the
    /// year. Serves both the D-8 report and the D-8 (2009) report.
    /// </summary>
    public static class D8Table2345Calculator
    {
        /// <summary>
        /// Row texts, in the order of the rows.
        /// </summary>
        private static readonly KeyValuePair<ClassProfileType, string>[] profiles = new[]
            {
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.IT, "Информационно-технологический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.AT, "Агротехнологический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.ET, "Индустриально-технологический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.TechnologicalOther, "Другие технологические"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.PhysicsMath, "Физико-математический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.PhysicsChemistry, "Физико-химический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.ChemistryBiology, "Химико-биологический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.BiologyGeography, "Биолого-географический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.SocialEcon, "Социально-экономический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.SocialHumanities, "Социально-гуманитарный"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.Philology, "Филологический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.HumanArt, "Художественно-эстетический"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.DefenseSport, "Оборонно-спортивный"),
                new KeyValuePair<ClassProfileType, string>(ClassProfileType.Other, "Другие")
            };

        /// <summary>
        /// Fills the four tables of the D-8 report DTO, replacing any tables already set.
        /// </summary>
        public static void Fill(D8SerializableData report, ISession session, StudyYear year, List<Ou> ous)
        {
            // One factory shared by all four tables; it only maps text, row number and the two
            // counts onto the row.
            Func<string, string, int, int, Table2to5Row> newRow =
                (text, rowNum, classesCount, studentsCount) => new Table2to5Row
                                                                   {
                                                                       Text = text,
                                                                       RowNum = rowNum,
                                                                       ClassesCount = classesCount,
                                                                       StudentsCount = studentsCount
                                                                   };
            // Table 2 spans class types 10 to 12; tables 3 to 5 below pass one class type as both
            // ends of the range.
            report.Table2 = Calculate(session, year, ous, ClassType._10, ClassType._12, newRow);
            report.Table3 = Calculate(session, year, ous, ClassType._10, ClassType._10, newRow);
            report.Table4 = Calculate(session, year, ous, ClassType._11, ClassType._11, newRow);
            report.Table5 = Calculate(session, year, ous, ClassType._12, ClassType._12, newRow);
        }

        /// <summary>
        /// Counterpart for the D-8 (2009) DTO; the ranges are repeated here, so the two overloads
        /// must be kept in step.
        /// </summary>
        public static void Fill(DtoD8Report report, ISession session, StudyYear year, List<Ou> ous)
        {
            Func<string, string, int, int, D8Table2To5Row> newRow =
                (text, rowNum, classesCount, studentsCount) => new D8Table2To5Row
                                                                   {
                                                                       Text = text,
                                                                       RowNum = rowNum,
                                                                       ClassesCount = classesCount,
                                                                       StudentsCount = studentsCount
                                                                   };
            // Same ranges as the other overload, table by table.
            report.Table2 = Calculate(session, year, ous, ClassType._10, ClassType._12, newRow);
            report.Table3 = Calculate(session, year, ous, ClassType._10, ClassType._10, newRow);
            report.Table4 = Calculate(session, year, ous, ClassType._11, ClassType._11, newRow);
            report.Table5 = Calculate(session, year, ous, ClassType._12, ClassType._12, newRow);
        }

        /// <summary>
        /// Returns one row per profile, in the order of profiles, whatever the counts, so a profile
        /// with no classes still gets a row with zeros.
        /// </summary>
        private static List<TRow> Calculate<TRow>(ISession session, StudyYear year, List<Ou> ous,
                                                  ClassType min, ClassType max,
                                                  Func<string, string, int, int, TRow> newRow)
        {
            // Read once so every query of the table counts on the same date.
            var date = year.GosReportDate;
            var result = new List<TRow>();
            // Row numbers come from the position in profiles, not from the profile value;
            // inserting a profile in the middle renumbers every row after it.
            var rowNum = 0;
            foreach (var profile in profiles)
            {
                // Incremented before use, so the first row is 01.
                rowNum++;
                // Classes of the range with this profile; Count runs the query right away.
                var classesCount = session
                    .Linq<SchoolClass>()
                    .OnDate(date)
                    .InOus(ous)
                    .NotCorrectionDayForm()
                    .ByClassType(min, max)
                    .ByClassProfileType(profile.Key)
                    .Count();
                // Pupils counted with the same filter chain as the classes above, including the
                // same profile.
                var studentsCount = session
                    .Linq<StudentInClass>()
                    .OnDate(date)
                    .InOus(ous)
                    .NotCorrectionDayForm()
                    .ByClassType(min, max)
                    .ByClassProfileType(profile.Key)
                    .Count();
                // ToString("00") pads to two digits: 1 becomes "01" and 14 stays "14"; the row
                // text is the name paired with the profile.
                result.Add(newRow(profile.Value, rowNum.ToString("00"), classesCount, studentsCount));
            }
            return result;
        }
    }
}
