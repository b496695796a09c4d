using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.Sv1;
using Contracts.DTO.Reports.Xsd;
using DB.Objects;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator
    {
        /// <summary>
        /// Ages are full years on 1 January of the report year, the calendar year in which the
        /// study year ends. Line 1 holds all evening students on the state report date, line 2
        /// those of them in grades 10 and above, and line 3 the previous year's full-school
        /// graduates with a full attestat.
        /// </summary>
        private void FillTable6(SV1Data result, StudyYear studyYear)
        {
            result.Table6.ReportYear = studyYear.YearNumber + 1;
            var date = new DateTime(result.Table6.ReportYear, 1, 1);
            var line1 = new Sv1Table6Line();
            var line2 = new Sv1Table6Line();
            var line3 = new Sv1Table6Line();
            result.Table6.Lines = new List<Sv1Table6Line> {line1, line2, line3};
            foreach (var ou in ouList)
            {
                FillTable6Lines(line1, line2, ou, result, date, studyYear);
                // Without a previous year there are no graduates to count.
                if (result.PrevYear == null)
                    continue;
                foreach (var orderInfo in GetPrevYearOrders(ou, result, OrderType.FullSchoolOutOrder, OrderType.GraduateExtern))
                {
                    foreach (var studentInOu in GetEveningLeavers(orderInfo))
                    {
                        if (HasFullAttestat(result, studentInOu.Student, ou))
                            AddStudent(result, line3, studentInOu.Student, date);
                    }
                }
            }
        }
    }
}
