/*
 * Attestation lookups: a single one by order and worker, and a worker's full list.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IAttestationDao : IBaseDao<Attestation>
    {
        Attestation Get(long orderId, long workerId);
        IList<Attestation> GetAttestationList(long workerId);
    }
}
