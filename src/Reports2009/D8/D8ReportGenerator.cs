/*
 * Builds the D8 statistical report for a set of schools on a given study year and date, and merges
 * several such reports into one. CollectInfo drops correction and evening schools, fills tables 1
 * to 5 through two calculator helpers, and builds table 6 itself from NHibernate LINQ queries over
 * classes and students, using the session inherited from the base generator. DoGenerate is the
 * override that hands work to CollectInfo. Sum adds reports row by row by list position, so every
 * report must keep the same row order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports2009.D8;
using Contracts.Utils;
using DB.Dao.Linq;
using DB.Objects;
using NHibernate.Linq;

namespace DB.Reports2009.D8
{
    public class D8ReportGenerator: Report2009Generator
    {
        /// <summary>
        /// Replaced with a new report on each CollectInfo call and returned from it, so an instance
        /// holds only the latest result.
        /// </summary>
        private DtoD8Report dataSources;

        #region Сбор информации

        public DtoD8Report CollectInfo(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            dataSources = new DtoD8Report();
            dataSources.ThisYear = year.ToDto();
            // If no school remains, only ThisYear is set and the tables are left unfilled; Sum
            // later skips such reports by checking Table1.
            var ous = ouList.Where(ou => !ou.IsCorrectionSchool && !ou.IsEveningSchool).ToList();
            if (ous.Count == 0)
            {
                return dataSources;
            }

            D8Table1Calculator.Fill(dataSources, session, year, ous);
            D8Table2345Calculator.Fill(dataSources, session, year, ous);
            dataSources.Table6 = GetRazdel6(ous, date);
            return dataSources;
        }
        /// <summary>
        /// Rows 03–16 come first, one per class profile. Row 02 and then row 01 are each inserted
        /// at index 0, so the final order is 01, 02, 03 … 16.
        /// </summary>
        private List<D8Table6Row> GetRazdel6(List<Ou> ous, DateTime date)
        {
            var razd = new List<D8Table6Row>
                           {
                               GetRazdel6Row("    из них:\r\n" +
                                             "    информационно-технологический", "03", ous, date,
                                             ClassProfileType.IT),
                               GetRazdel6Row("    агротехнологический", "04", ous, date, ClassProfileType.AT),
                               GetRazdel6Row("    индустриально-технологический", "05", ous, date, ClassProfileType.ET),
                               GetRazdel6Row("    другие технологические", "06", ous, date,	
                                             ClassProfileType.TechnologicalOther),
                               GetRazdel6Row("Физико-математический", "07", ous, date, ClassProfileType.PhysicsMath),
                               GetRazdel6Row("Физико-химический", "08", ous, date, ClassProfileType.PhysicsChemistry),
                               GetRazdel6Row("Химико-биологический", "09", ous, date,
                                             ClassProfileType.ChemistryBiology),
                               GetRazdel6Row("Биолого-географический", "10", ous, date,
                                             ClassProfileType.BiologyGeography),
                               GetRazdel6Row("Социально-экономический", "11", ous, date,
                                             ClassProfileType.SocialEcon),
                               GetRazdel6Row("Социально-гуманитарный", "12", ous, date,
                                             ClassProfileType.SocialHumanities),
                               GetRazdel6Row("Филологический", "13", ous, date, ClassProfileType.Philology),
                               GetRazdel6Row("Художественно-эстетический", "14", ous, date,
                                             ClassProfileType.HumanArt),
                               GetRazdel6Row("Оборонно-спортивный", "15", ous, date, ClassProfileType.DefenseSport),
                               GetRazdel6Row("Другие", "16", ous, date, ClassProfileType.Other)
                           };
            // Row 02 totals the technological subrows 03–06. It goes to the front here and is
            // pushed to second place when row 01 is inserted.
            razd.Insert(0, D8Table6Row.Sum("Технологический – всего (сумма стр.03-06)", "02",
                                           razd.Where(r => r.RowNum.In(new[] {"03", "04", "05", "06"}))));
            // Rows 03–06 are left out because row 02 already contains them, so they are not
            // counted twice.
            D8Table6Row result = D8Table6Row.Sum("Всего (сумма строк 02, 07-16 по гр.4 и гр.5)", "01",
                                                 razd.Where(
                                                     r => r.RowNum.In(
                                                         new[] {"02", "07", "08", "09", "10", "11", "12", "13", "14", "15", "16"})));
            // The school count for the total is recomputed rather than summed. A school with
            // physics-math and philology classes counts once in row 07 and once in row 13, so the
            // sum would give 2, while distinct ids give 1. The profile text filter runs in memory
            // after ToList.
            result.OuCount = session
                .Linq<SchoolClass>()
                .OnDate(date)
                .InOus(ous)
                .Where(sc => sc.ClassProfileType != null)
                .ToList()
                .Where(sc => sc.ClassProfileType.GetText() != "нет профиля")
                .Select(sc => sc.StudyPlan.Ou.Id)
                .Distinct()
                .Count();
            razd.Insert(0, result);
            return razd;
        }
        /// <summary>
        /// OuCount counts distinct schools that have any class of this profile on the date,
        /// whatever the class type. ClassesCount and StudentsCount count only classes of type _10
        /// and _12.
        /// </summary>
        private D8Table6Row GetRazdel6Row(string text, string rowNum, IList<Ou> ous, DateTime date, ClassProfileType classProfileType)
        {
            IQueryable<SchoolClass> classes = session
                .Linq<SchoolClass>()
                .OnDate(date)
                .InOus(ous)
                .ByClassProfileType(classProfileType);
            return new D8Table6Row
                       {
                           Text = text,
                           RowNum = rowNum,
                           OuCount = classes.Select(sc => sc.StudyPlan.Ou.Id).Distinct().ToList().Count(),
                           ClassesCount = classes.ByClassType(ClassType._10, ClassType._12).Count(),
                           StudentsCount = session
                               .Linq<StudentInClass>()
                               .OnDate(date)
                               .InOus(ous)
                               .ByClassType(ClassType._10, ClassType._12)
                               .ByClassProfileType(classProfileType).Count()
                       };
        }

#endregion

        /// <summary>
        /// The report returned is the same object that is stored in the dataSources field.
        /// </summary>
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date)
        {
            DtoReport dataSources = CollectInfo(ouList, year, date);
            return dataSources;
        }
        /// <summary>
        /// Суммирует несколько DTO-шек.
        /// </summary>
        public DtoReport Sum(IList<DtoReport> reports)
        {
            // The list must be non-empty and start with a DtoD8Report. Cast throws if any later
            // element has another type.
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is DtoD8Report);
            // A report of an area without eligible schools has no tables and adds nothing.
            IList<DtoD8Report> dtos = reports.Cast<DtoD8Report>().Where(d => d.Table1 != null).ToList();
            // When no report has tables, the first one is returned unchanged, so the caller still
            // gets the year.
            if (dtos.Count == 0) return reports[0];
            DtoD8Report firstDto = dtos.First();
            // New lists are built so that assigning rows into the result does not replace entries
            // in the first report's lists.
            var result = new DtoD8Report
            {
                ThisYear = firstDto.ThisYear,
                Table1 = new List<D8Table1Row>(firstDto.Table1),
                Table2 = new List<D8Table2To5Row>(firstDto.Table2),
                Table3 = new List<D8Table2To5Row>(firstDto.Table3),
                Table4 = new List<D8Table2To5Row>(firstDto.Table4),
                Table5 = new List<D8Table2To5Row>(firstDto.Table5),
                Table6 = new List<D8Table6Row>(firstDto.Table6),
            };
            // Rows are matched by index. Each later report must have no more rows per table than
            // the first, or the index runs past the result list.
            foreach (DtoD8Report dto in dtos.Skip(1))     // в разделах не может быть ничего кроме подсчетов
            {
                for (int i = 0; i < dto.Table1.Count; i++)
                    result.Table1[i] += dto.Table1[i];
                for (int i = 0; i < dto.Table2.Count; i++)
                    result.Table2[i] += dto.Table2[i];
                for (int i = 0; i < dto.Table3.Count; i++)
                    result.Table3[i] += dto.Table3[i];
                for (int i = 0; i < dto.Table4.Count; i++)
                    result.Table4[i] += dto.Table4[i];
                for (int i = 0; i < dto.Table5.Count; i++)
                    result.Table5[i] += dto.Table5[i];
                // Table 6 rows are merged through D8Table6Row.Sum, which keeps the first report's
                // text and row number.
                for (int i = 0; i < dto.Table6.Count; i++)
                    result.Table6[i] = D8Table6Row.Sum(result.Table6[i].Text, result.Table6[i].RowNum,
                                                       new[] {result.Table6[i], dto.Table6[i]});
            }
            return result;
        }
    }
}
