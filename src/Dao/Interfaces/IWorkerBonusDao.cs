/*
 * Declares WorkerBonus lookups by order id, alone or with a worker id.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	public interface IWorkerBonusDao : IBaseDao<WorkerBonus>
	{
		IList<WorkerBonus> GetCreatedByOrder(long orderId);

		WorkerBonus Get(long orderId, long workerId);
	}
}
