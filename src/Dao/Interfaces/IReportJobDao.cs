using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    /// <summary>
    /// Base DAO for ReportJob, with every query scoped to one study year: all jobs, one job for a
    /// region server and report type, or lists across several report types or several server ids.
    /// </summary>
    public interface IReportJobDao : IBaseDao<ReportJob>
    {
        /// <summary>
        /// получить за учебный год все назначенные джобы
        /// </summary>
        IList<ReportJob> GetAll(long studyYearId);

        ReportJob Get(long regionAppServerId, ReportType reportType, long studyYearId);

        IList<ReportJob> Get(long regionAppServerId, IList<ReportType> reportTypes, long studyYearId);

        IList<ReportJob> Get(ReportType reportType, IList<long> appServerIds, long studyYearId);
    }
}
