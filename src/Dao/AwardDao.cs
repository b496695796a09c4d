using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for student awards, including the ones a bonus order created.
    /// </summary>
    public class AwardDao : BaseDao<Award>, IAwardDao
    {
        /// <summary>
        /// Awards entered by hand have no CreatedByOrder and are never touched here.
        /// </summary>
        public void DeleteCreatedByOrder(long orderId)
        {
            var awards = session.CreateQuery("from Award a where a.CreatedByOrder.Id = :orderId")
                .SetParameter("orderId", orderId)
                .List<Award>();
            DeleteAll(awards);
        }
    }
}
