/*
 * Finds a worker's attestations by joining Worker and Attestation and keeping those contained in
 * that worker's Attestations collection.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class AttestationDao : BaseDao<Attestation>, IAttestationDao
    {
        /// <summary>
        /// Gives the worker's attestation created by the given order, or null if there is none. Two
        /// matches from one order make UniqueResult throw.
        /// </summary>
        public Attestation Get(long orderId, long workerId)
        {
            var attes= session.CreateQuery(@"select a from Worker w, Attestation a where w.Id = :wrkId 
                                         and a.CreatedByOrder.Id = :ordId and a in elements(w.Attestations)")
                        .SetParameter("wrkId", workerId)
                        .SetParameter("ordId", orderId)
                        .UniqueResult<Attestation>();
            return attes;
        }

        /// <summary>
        /// Ordered by AttestationDate, earliest first.
        /// </summary>
        public IList<Attestation> GetAttestationList(long workerId)
        {
            return
                session.CreateQuery(@"select a from Worker w, Attestation a where w.Id = :wrkId 
                                         and a in elements(w.Attestations)
                                         order by a.AttestationDate")
                    .SetParameter("wrkId", workerId)
                    .List<Attestation>();
        }
    }
}
