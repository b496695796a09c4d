/*
 * Finds WorkerBonus rows: every bonus created by an order, and the one bonus a given order gave a
 * given worker.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class WorkerBonusDao : BaseDao<WorkerBonus>, IWorkerBonusDao
    {
        public IList<WorkerBonus> GetCreatedByOrder(long orderId) 
        {
            return session.CreateQuery(@"from WorkerBonus bonus 
                                        where bonus.Order.Id = ?")
                        .SetParameter(0, orderId)
                        .List<WorkerBonus>();
        }

        public WorkerBonus Get(long orderId, long workerId)
        {
            // Matches the bonus through the worker's Bonuses collection, not through a worker
            // field on the bonus. UniqueResult throws if that worker has more than one bonus from
            // the order.
            return session.CreateQuery(@"select b from Worker w, WorkerBonus b where w.Id = :wrkId 
                                         and b.Order.Id = :ordId and b in elements(w.Bonuses)")
                        .SetParameter("wrkId", workerId)
                        .SetParameter("ordId", orderId)
                        .UniqueResult<WorkerBonus>();
        }
    }
}
