/*
 * Loads every MigrationMessage whose receiver has the given Id, through an HQL query with one
 * positional parameter.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class MigrationMessageDao : BaseDao<MigrationMessage>, IMigrationMessageDao
    {
        #region Implementation of IMigrationMessageDao

        public IList<MigrationMessage> GetAll(long appServId)
        {
            // Returns an empty list when no message matches.
            return session.CreateQuery("from MigrationMessage mm where mm.Receiver.Id=?")
                .SetParameter(0, appServId)
                .List<MigrationMessage>();
        }

        #endregion
    }
}
