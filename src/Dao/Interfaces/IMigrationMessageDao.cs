/*
 * Base DAO for MigrationMessage, plus a list query filtered by appServId.
 */
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IMigrationMessageDao : IBaseDao<MigrationMessage>
    {

        IList<MigrationMessage> GetAll(long appServId);

    }
}
