using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao
{
    /// <summary>
    /// Data access for the links between workers and worker orders.
    /// </summary>
    public class WorkerToOrderDao : BaseDao<WorkerToOrder>, IWorkerToOrderDao
    {
        /// <summary>
        /// Every linked worker, including those whose part of the order was cancelled.
        /// </summary>
        public IList<Worker> GetWorkers(long orderId)
        {
            return session.CreateQuery("select wto.Worker from WorkerToOrder wto where wto.Order.Id = :orderId")
                .SetParameter("orderId", orderId)
                .List<Worker>();
        }
    }
}
