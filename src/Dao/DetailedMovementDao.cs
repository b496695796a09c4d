using System.Collections.Generic;
using Contracts.DTO.Statistics;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for transfer records between regions; they have a string Id, so they do not use
    /// the generic base DAO.
    /// </summary>
    public class DetailedMovementDao : BaseDao, IDetailedMovementDao
    {
        public IList<DetailedMovement> GetAll()
        {
            return session.CreateQuery("from DetailedMovement dm").List<DetailedMovement>();
        }

        /// <summary>
        /// Null when no record has the id.
        /// </summary>
        public DetailedMovement Get(string id)
        {
            return session.Get<DetailedMovement>(id);
        }

        /// <summary>
        /// Counts the transfers into and out of the region. A transfer within the region counts on
        /// both sides.
        /// </summary>
        public DtoRegionMovementInfo GetRegionMovementInfo(string regionId)
        {
            return new DtoRegionMovementInfo
                       {
                           Region = regionId,
                           InCount = session.CreateQuery("select count(dm.Id) from DetailedMovement dm where dm.InRegion = :regionId")
                               .SetParameter("regionId", regionId).UniqueResult<long>(),
                           OutCount = session.CreateQuery("select count(dm.Id) from DetailedMovement dm where dm.OutRegion = :regionId")
                               .SetParameter("regionId", regionId).UniqueResult<long>()
                       };
        }
    }
}
