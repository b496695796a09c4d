/*
 * Looks up vacations: the single vacation a given order grants a given worker, and every vacation
 * of a worker.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class VacationDao : BaseDao<Vacation>, IVacationDao
    {
        public Vacation Get(long orderId, long workerId)
        {
            // The order and worker pair is expected to identify one vacation. UniqueResult returns
            // null when none matches and throws if several do.
            return session.CreateQuery(@"from Vacation vac where 
                                        vac.VacationOrder.Id = :ordId and 
                                        vac.Worker.Id = :wrkId")
                                .SetParameter("ordId", orderId)
                                .SetParameter("wrkId", workerId)
                                .UniqueResult<Vacation>();
        }

        public IList<Vacation> GetForWorker(long workerId)
        {
            return session.CreateQuery("from Vacation v where v.Worker.Id=:id").SetParameter("id", workerId).List<Vacation>();    
        }
    }
}
