/*
 * Returns the worker's single Stazh row, or null when there is none; UniqueResult throws if
 * several exist.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Linq;
using System.Linq;

using DB.Dao.Interfaces;
using DB.Objects;


namespace DB.Dao
{
    public class StazhDao : BaseDao<Stazh>, IStazhDao
    {
        public Stazh GetForWorker(long workerId)
        {
            return session.CreateQuery("from Stazh s where s.Worker.Id = ?")
                .SetParameter(0, workerId).UniqueResult<Stazh>();
        }
    }
}
