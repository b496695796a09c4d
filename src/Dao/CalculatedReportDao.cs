/*
 * Looks up the one stored report for a region's application server, report type and study year.
 */
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class CalculatedReportDao : BaseDao<CalculatedReport>, ICalculatedReportDao
    {
        public CalculatedReport Get(long regionAppServerId, ReportType reportType, long studyYearId)
        {
            // UniqueResult returns null when nothing is stored for the three keys and fails if
            // several rows match.
            return session
                .CreateQuery("from CalculatedReport cr where cr.AppServerId=:regionId and cr.ReportType=:reportType and cr.StudyYearId=:syId")
                .SetParameter("regionId", regionAppServerId)
                .SetParameter("reportType", reportType)
                .SetParameter("syId", studyYearId)
                .UniqueResult<CalculatedReport>();
        }
    }
}
