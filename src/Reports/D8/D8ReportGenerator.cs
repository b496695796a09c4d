/*
 * Builds the D8 report for a study year from a list of schools, and merges several such reports
 * into one. CollectInfo keeps only schools that are neither correction nor evening schools, then
 * two calculators fill table 1 and tables 2 to 5 of a fresh data object using the base class
 * session. Sum adds the reports together row by row.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.D8;
using Contracts.DTO.StudyYear;
using Contracts.Utils;
using DB.Objects;
using NHibernate;

namespace DB.Reports.D8
{
    public class D8ReportGenerator : ReportGenerator
    {
        private D8SerializableData dataSources;

        public D8SerializableData CollectInfo(IList<Ou> ouList, StudyYear year)
        {
            // A new object is made on each call, so the field holds only the latest collection.
            dataSources = new D8SerializableData();
            dataSources.ThisYear = year.ToDto();

            var ouIds = ouList.Where(ou => !ou.IsCorrectionSchool && !ou.IsEveningSchool).ToList();
            // With no eligible school the tables stay null, and Sum later treats such a report as
            // one that adds nothing.
            if (ouIds.Count == 0) return dataSources;

            D8Table1Calculator.Fill(dataSources, session, year, ouIds);
            D8Table2345Calculator.Fill(dataSources, session, year, ouIds);

            return dataSources;
        }

        protected override DtoReport DoGenerate(IList<Ou> ousList, StudyYear year)
        {
            return CollectInfo(ousList, year); //возвращаемые данные
        }

        public override DtoReport Sum(IList<DtoReport> reports)
        {
            KAssert.IsNotNull(reports);
            KAssert.IsTrue(reports.Count > 0);
            KAssert.IsTrue(reports[0] is D8SerializableData);
            // A report of an area without eligible schools has no tables and adds nothing.
            var dataList = reports.Cast<D8SerializableData>().Where(d => d.Table1 != null).ToList();
            if (dataList.Count == 0) return reports[0];

            // The first report's lists are copied so the additions below can assign rows without
            // changing that report's own lists.
            var sumData = dataList.First();
            var data = new D8SerializableData
            {
                ThisYear = sumData.ThisYear,
                Table1 = new List<Table1Row>(sumData.Table1),
                Table2 = new List<Table2to5Row>(sumData.Table2),
                Table3 = new List<Table2to5Row>(sumData.Table3),
                Table4 = new List<Table2to5Row>(sumData.Table4),
                Table5 = new List<Table2to5Row>(sumData.Table5)
            };

            // Rows are matched by index, so each report must list its rows in the same order and
            // have no more rows than the first; for three reports, Table1[0] becomes the sum of
            // their three Table1[0] rows.
            foreach (var rr in dataList.Skip(1)) //this code block makes the sum of reports from each ou to one D8SerializableData
            {
                for (var i = 0; i < rr.Table1.Count; i++)
                    data.Table1[i] += rr.Table1[i];
                for (var i = 0; i < rr.Table2.Count; i++)
                    data.Table2[i] += rr.Table2[i];
                for (var i = 0; i < rr.Table3.Count; i++)
                    data.Table3[i] += rr.Table3[i];
                for (var i = 0; i < rr.Table4.Count; i++)
                    data.Table4[i] += rr.Table4[i];
                for (var i = 0; i < rr.Table5.Count; i++)
                    data.Table5[i] += rr.Table5[i];
            }

            return data;
        }
    }
}
