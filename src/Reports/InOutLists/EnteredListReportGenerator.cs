/*
 * Produces the list of students who entered the given schools between two dates, fetched in one
 * StudentInOuDao call with all school ids. DoGenerate uses the study year's period bounds, so both
 * must have values.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Reports.InOutLists;
using DB.Dao.Interfaces;
using DB.Objects;
using System;

namespace DB.Reports.InOutLists
{
    public class EnteredListReportGenerator : ReportGenerator, IPeriodReportGenerator
    {
        public IStudentInOuDao StudentInOuDao { private get; set; }

        protected override Contracts.DTO.Reports.DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            return Generate(notVerifiedOuList, year.Period.BeginDate.Value, year.Period.EndDate.Value);
        }

        public Contracts.DTO.Reports.DtoReport Generate(IList<Ou> ouList, DateTime beginDate, DateTime endDate)
        {
            var res = new EnteredListReportData();
            res.BeginDate = beginDate;
            res.EndDate = endDate;
            // A single school titles the report with its own name; any other count gets the
            // district title. An empty list returns with the dates and title but no students.
            res.Title = ouList.Count == 1 ? ouList[0].OuName : "Районный отчет";

            if (ouList.Count == 0)
            {
                return res;
            }

            res.Students = StudentInOuDao.GetEnteredList(ouList.Select(t=>t.Id).ToList(), res.BeginDate, res.EndDate);
            return res;
        }
    }
}
