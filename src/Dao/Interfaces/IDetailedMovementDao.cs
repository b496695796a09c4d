/*
 * Read-only access to detailed movement records keyed by string ids, without IBaseDao.
 */
using System.Collections.Generic;
using Contracts.DTO.Statistics;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IDetailedMovementDao
    {
        IList<DetailedMovement> GetAll();
        DetailedMovement Get(string id);
        DtoRegionMovementInfo GetRegionMovementInfo(string regionId);
    }
}
