/*
 * Contract for fetching one stored report by server, report type and study year.
 */
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface ICalculatedReportDao : IBaseDao<CalculatedReport>
    {
        CalculatedReport Get(long regionAppServerId, ReportType reportType, long studyYearId);
    }
}
