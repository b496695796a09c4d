using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.WorkerAge;
using DB.Objects;

namespace DB.Reports.WorkerAge
{
    public partial class WorkerAgeReportGenerator
    {
        /// <summary>
        /// Counts the main-staff stavkas (job type WorkerWithStaff or not set) open on the date in
        /// the listed schools, the same selection RIK-83 uses. Ages are taken on the date.
        /// </summary>
        public DtoReport Generate(IList<Ou> ouList, DateTime date)
        {
            var result = new WorkerAgeReportData();
            // An empty list would give an empty IN list; the tables are filled with their fixed
            // rows all the same.
            var workers = ouList.Count == 0
                              ? new List<Stavka>()
                              : session.CreateQuery(@"from Stavka st
where :date between st.Period.BeginDate and st.Period.EndDate
and (st.JobType = :jobType or st.JobType is null)
and st.Worker.Ou.Id in (:ouIds)
order by st.Worker.Ou.Id, st.Worker.Person.Fio.Family")
                                    .SetParameter("date", date)
                                    .SetParameter("jobType", JobType.WorkerWithStaff)
                                    .SetParameterList("ouIds", ouList.Select(t => t.Id).ToArray())
                                    .List<Stavka>();
            FillData(workers, date, result);
            return result;
        }
    }
}
