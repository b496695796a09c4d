/*
 * Looks up the military registration record for a worker by the worker's Id.
 */
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public  class MilitaryRegistrationDao:BaseDao<MilitaryRegistration>,IMilitaryRegistrationDao
    {
        #region Implementation of IMilitaryRegistrationDao

        public MilitaryRegistration GetForWorker(long workerId)
        {
            // Returns null when none exists and throws if the worker has several records.
            return session.CreateQuery("from MilitaryRegistration m where m.Worker.Id = ?").SetParameter(0, workerId).UniqueResult<MilitaryRegistration>();
        }

        #endregion
    }
}
