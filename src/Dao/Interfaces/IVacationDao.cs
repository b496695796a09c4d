/*
 * Declares Vacation lookups by order and worker id, or by worker alone.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
	public interface IVacationDao : IBaseDao<Vacation>
	{
		Vacation Get(long orderId, long workerId);

		IList<Vacation> GetForWorker(long workerId);
	}
}
