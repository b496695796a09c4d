/*
 * Extends the base DAO for EgeStatistic with a list lookup by ouId and studyYearId.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IEgeStatisticDao : IBaseDao<EgeStatistic>
    {
        IList<EgeStatistic> Get(long ouId, long studyYearId);
    }
}
