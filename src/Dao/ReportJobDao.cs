/*
 * Queries ReportJob records by study year, region application server and report type. The list
 * variants return matching jobs newest first by QueryDate.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class ReportJobDao : BaseDao<ReportJob>, IReportJobDao
    {
        public IList<ReportJob> GetAll(long studyYearId)
        {
            return session.CreateQuery("from ReportJob rj where rj.StudyYearId=:syId")
                .SetParameter("syId", studyYearId)
                .List<ReportJob>();
        }

        /// <summary>
        /// Several jobs may match; ordering by QueryDate descending and capping at one row makes
        /// UniqueResult return the most recent one instead of throwing, or null if none matches.
        /// </summary>
        public ReportJob Get(long regionAppServerId, ReportType reportType, long studyYearId)
        {
            return session.CreateQuery("from ReportJob rj where rj.AppServerId=:appServerId and rj.ReportType=:reportType and rj.StudyYearId=:syId order by rj.QueryDate desc")
                .SetParameter("syId", studyYearId)
                .SetParameter("reportType", reportType)
                .SetParameter("appServerId", regionAppServerId)
                .SetMaxResults(1)
                .UniqueResult<ReportJob>();
        }

        /// <summary>
        /// Applies the same filter for several report types at once; every matching job is
        /// returned, not just the newest per type.
        /// </summary>
        public IList<ReportJob> Get(long regionAppServerId, IList<ReportType> reportTypes, long studyYearId)
        {
            return session.CreateQuery(@"from ReportJob rj where rj.AppServerId=:appServerId and rj.ReportType in (:reportTypes) 
                        and rj.StudyYearId=:syId order by rj.QueryDate desc")
                .SetParameter("syId", studyYearId)
                .SetParameterList("reportTypes", reportTypes.ToList())
                .SetParameter("appServerId", regionAppServerId)
                .List<ReportJob>();
        }

        /// <summary>
        /// Looks up one report type across many servers, again returning every match newest first.
        /// </summary>
        public IList<ReportJob> Get(ReportType reportType, IList<long> appServerIds, long studyYearId)
        {
            return session.CreateQuery("from ReportJob rj where rj.AppServerId in (:appServerIds) and rj.ReportType=:reportType and rj.StudyYearId=:syId order by rj.QueryDate desc")
                .SetParameter("syId", studyYearId)
                .SetParameter("reportType", reportType)
                .SetParameterList("appServerIds", appServerIds.ToList())
                .List<ReportJob>();
        }
    }
}
