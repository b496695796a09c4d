/*
 * Declares data access for application servers on top of the IBaseDao basics: finding the database
 * owner, tracking the updates generated and received between servers, reading child Ou lists and
 * region counts, and grouping servers under a master.
 */
using System;
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IApplicationServerDao : IBaseDao<ApplicationServer>
    {
        long GetDbOwnerId();
        string GetDbOwnerCode();
        ApplicationServer GetDbOwner();
        bool IsAllowMoveToOtherClassOrder(long ouId);
        void RefreshObjects(DateTime lastDate, long fromId, long toId);
        GeneratedUpdate GetLastConfirmedUpdate(long fromId, long toId);
        ReceivedUpdate GetLastReceivedUpdate(long receivedById, long fromId);
        CentralAppServer GetCentralAppServer();
        IList<ReceivedUpdate> GetReceivedUpdates(long recievedByID, long fromId);
        IList<GeneratedUpdate> GetGeneratedUpdates(long toId, long fromId);
        GeneratedUpdate GetGeneratedUpdateByGUID(string replyTo, long generatedById);
        IList<Ou> GetChildOus(long parentAppServerId);
        IList<Contracts.DTO.Statistics.DtoRegionWithCount> GetAllRegionsWithCount(DateTime now);
        long GetByKiasuoCode(string rono);
        GeneratedUpdate GetGeneratedUpdate(long id);
        ReceivedUpdate GetReceivedUpdateByGuid(string guid);
        void GroupAppServers(IList<long> appServerIds, long masterAppServerId);
        /// <summary>
        /// UserDao.Get calls this for a group-master school server and accepts a user whose server
        /// Id is among the servers returned.
        /// </summary>
        IList<ApplicationServer> GetGroup(long appServerId);

        string GetParentAppServerNameForOu(long ouId);
    }
}
