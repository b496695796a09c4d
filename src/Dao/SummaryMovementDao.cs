using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for the per-region movement summaries; they have a string key, so they do not
    /// use the generic base DAO.
    /// </summary>
    public class SummaryMovementDao : BaseDao, ISummaryMovementDao
    {
        public IList<SummaryMovement> GetAll()
        {
            return session.CreateQuery("from SummaryMovement sm order by sm.Region").List<SummaryMovement>();
        }

        /// <summary>
        /// Null when no summary has the key.
        /// </summary>
        public SummaryMovement Get(string id)
        {
            return session.Get<SummaryMovement>(id);
        }
    }
}
