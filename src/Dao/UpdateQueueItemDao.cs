/*
 * Reads UpdateQueueItem rows in three ways: items not yet received (null RecievedTime), a
 * newest-first page optionally filtered by sender, and the newest N items overall.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO;
using DB.Dao.Interfaces;
using NHibernate.Criterion;

namespace DB.Dao
{
    public class UpdateQueueItemDao : BaseDao<UpdateQueueItem>, IUpdateQueueItemDao
    {
        public IList<UpdateQueueItem> GetQueued()
        {
            return session.CreateQuery(@"from UpdateQueueItem i where i.RecievedTime is null").List<UpdateQueueItem>();
        }

        public IList<UpdateQueueItem> GetBySender(string kiasuoCode, int first, int max)
        {
            var cr = session.CreateCriteria(typeof (UpdateQueueItem));

            // A null or empty code skips the filter, so items from every sender are returned.
            if (!string.IsNullOrEmpty(kiasuoCode))
            {
                cr.Add(Restrictions.Eq("Sender", kiasuoCode));
            }

            if (max > 0)
            {
                // Paging is split between the database and memory. The query fetches the first+max
                // newest rows, and Skip then drops the leading first rows. For example, first 20
                // and max 10 fetch 30 rows and return rows 21 to 30. When max is 0 or less there
                // is no limit, so every row is loaded before the skip.
                cr.SetMaxResults(max + first);
            }

            cr.AddOrder(Order.Desc("EnqueueTime"));

            return cr.List<UpdateQueueItem>().Skip(first).ToList();
        }

        public IList<UpdateQueueItem> GetLastQueued(int count)
        {
            return session.CreateQuery(@"from UpdateQueueItem i order by i.EnqueueTime desc").SetMaxResults(count).List<UpdateQueueItem>();
        }
    }
}
