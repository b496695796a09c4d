using System.Collections.Generic;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao.Interfaces
{
	/// <summary>
	/// Storage contract for the links between workers and orders.
	/// </summary>
	public interface IWorkerToOrderDao : IBaseDao<WorkerToOrder>
	{
		/// <summary>
		/// Все работники входящие в приказ
		/// </summary>
		IList<Worker> GetWorkers(long orderId);
	}
}
