/*
 * Base DAO for OuStatus: all statuses of one ou, and a status string for an Ou at a given date.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IOuStatusDao : IBaseDao<OuStatus>
    {

        IList<OuStatus> GetForOu( long ouId );

        string GetStatus( Ou ou, DateTime date );
    }
}
