/*
 * Reads and updates application-server records with HQL queries on the session inherited from
 * BaseDao. It covers the server that owns this database, counts per region, organisations under a
 * server, grouping of servers, and the generated and received update records that pass between two
 * servers. The database owner is taken as the server of the SecurityKey that has a private key,
 * and several methods repeat that lookup. The update methods take a pair of server ids and match
 * records by their GeneratedBy/GeneratedFor or ReceivedFrom/ReceivedBy links. Grouping writes go
 * through SaveAll, which flushes after each item.
 */
using System;
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;
using System.Linq;
using NHibernate;
using Contracts.DTO.Statistics;

namespace DB.Dao
{
    public class ApplicationServerDao : BaseDao<ApplicationServer>, IApplicationServerDao
    {
        /// <summary>
        /// id сервера приложений, на котором выполняется это приложение
        /// </summary>
        public long GetDbOwnerId()
        {
            // UniqueResult expects at most one SecurityKey with a private key; if several match,
            // NHibernate throws instead of picking one.
            return session.CreateQuery("select sk.AppServer.Id from SecurityKey sk " +
                            "where sk.PrivateKey is not null")
                            .UniqueResult<long>();
        }

        public string GetDbOwnerCode()
        {
            return session.CreateQuery("select sk.AppServer.Code from SecurityKey sk " +
                            "where sk.PrivateKey is not null")
                            .UniqueResult<string>();
        }

        /// <summary>
        /// Only direct children count: organisations whose server's Parent is the given server, not
        /// servers further down the tree.
        /// </summary>
        public IList<Ou> GetChildOus(long parentAppServerId)
        {
            return
                session.CreateQuery(" from Ou ou where ou.ApplicationServer.Parent.Id = :parentId")
                    .SetParameter("parentId", parentAppServerId)
                    .List<Ou>();
        }

        /// <summary>
        /// Cross join of regions, student placements and school servers, linked through school
        /// server to region and placement to school server. It keeps only placements whose period
        /// contains now. count(distinct sap.Id) gives schools with at least one current placement,
        /// and count(distinct sio.Id) gives the placements. A region with no current placement
        /// yields no row. Code sits in the group by so that the rows can be ordered by it.
        /// </summary>
        public IList<DtoRegionWithCount> GetAllRegionsWithCount(DateTime now)
        {
            var res = session.CreateQuery(@"select rap.Id, rap.Name, count(distinct sap.Id), count(distinct sio.Id) 
                        from RegionAppServer as rap, StudentInOu sio, SchoolAppServer sap 
                        where rap.Id != 246 and sio.Ou.ApplicationServer = sap
                            and sap.Parent = rap
                            and :now between sio.Period.BeginDate and sio.Period.EndDate 
                            group by rap.Id, rap.Name, rap.Code
                            order by rap.Code")
                        .SetParameter("now", now)
                        .List<object[]>();
            // Array positions follow the select list: id, name, school count, placement count. HQL
            // count comes back as long, so the casts hold.
            return res.Select(objects => new DtoRegionWithCount((long) objects[0], (string) objects[1],(long) objects[2], (long) objects[3])).ToList();
        }

        /// <summary>
        /// The argument is trimmed and upper-cased before the exact match, so " r01 " is looked up
        /// as "R01". A null argument throws at Trim.
        /// </summary>
        public long GetByKiasuoCode(string rono)
        {
            return session.CreateQuery("select a.Id from ApplicationServer a where a.Code = :kiasuoCode").
                SetParameter("kiasuoCode", rono.Trim().ToUpper()).UniqueResult<long>();
        }

        public GeneratedUpdate GetGeneratedUpdate(long id)
        {
            return session.Get<GeneratedUpdate>(id);
        }

        public ReceivedUpdate GetReceivedUpdateByGuid(string guid)
        {
            return session.CreateQuery("from ReceivedUpdate ru where ru.GUID=?")
                .SetParameter(0, guid)
                .UniqueResult<ReceivedUpdate>();
        }
        /// <summary>
        /// All the given servers get one new Guid string as GroupCode and are marked NeedExtract.
        /// The server whose id equals masterAppServerId gets IsGroupMaster. If that id is not in
        /// the list, no master is set. Servers not listed keep their old group. IsGroupMaster is
        /// never cleared on the others.
        /// </summary>
        public void GroupAppServers(IList<long> appServerIds, long masterAppServerId)
        {
            var groupCode = Guid.NewGuid();
            var list = GetAll(appServerIds);
            foreach(var item in list)
            {
                item.GroupCode = groupCode.ToString();
                item.NeedExtract = true;
                if (item.Id == masterAppServerId)
                    item.IsGroupMaster = true;
            }
            SaveAll(list);
        }

        public IList<ApplicationServer> GetGroup(long appServerId)
        {
            var appServer = Get(appServerId);
            // A server with no group code counts as a group of one. Otherwise the query returns
            // every server that shares the code, this one included.
            if (string.IsNullOrEmpty(appServer.GroupCode))
                return new List<ApplicationServer> {appServer};

            return session.CreateQuery("from ApplicationServer a where a.GroupCode=:groupCode")
                .SetParameter("groupCode", appServer.GroupCode)
                .List<ApplicationServer>();
        }

        public string GetParentAppServerNameForOu(long ouId)
        {
            return session.CreateQuery("select o.ApplicationServer.Parent.Name from Ou o where o.Id=:ouId")
                .SetParameter("ouId", ouId)
                .UniqueResult<string>();
        }

        public ApplicationServer GetDbOwner()
        {
            return session.CreateQuery("select sk.AppServer from SecurityKey " +
                            "sk where sk.PrivateKey is not null").UniqueResult<ApplicationServer>();
        }

        public bool IsAllowMoveToOtherClassOrder(long ouId)
        {
            // Reads the bitmask stored in Flags for the server that owns the organisation.
            var flag = session.CreateQuery("select f.Flag from Flags f, Ou ou " +
                "where ou.Id = ? and f.ApplicationServerID = ou.ApplicationServer.Id")
                .SetParameter(0, ouId).UniqueResult<ApplicationServerFlag>();

            // This is true only when the AllowMoveToOtherClassOrder bit is set, whatever other
            // bits are present.
            return (flag & ApplicationServerFlag.AllowMoveToOtherClassOrder)
                                        == ApplicationServerFlag.AllowMoveToOtherClassOrder;
        }

        public GeneratedUpdate GetGeneratedUpdateByGUID(string replyTo, long generatedById)
        {
            return session.CreateQuery("from GeneratedUpdate up where up.GeneratedBy.Id =? and up.GUID=?")
                .SetParameter(0, generatedById)
                .SetParameter(1, replyTo)
                .UniqueResult<GeneratedUpdate>();
        }

        /// <summary>
        /// Reloads from the database every update record newer than lastDate in which either server
        /// appears on either side. The OR terms cover both directions. Refresh discards the values
        /// held in the session, so later reads see rows written outside it.
        /// </summary>
        public void RefreshObjects(DateTime lastDate, long fromId, long toId)
        {
            var list = session.CreateQuery(@"from GeneratedUpdate gu where gu.GenerationDate>:lastDate and (gu.GeneratedBy.Id=:from or gu.GeneratedBy.Id=:to or gu.GeneratedFor.Id=:from or gu.GeneratedFor.Id=:to)")
                        .SetParameter("lastDate", lastDate)
                        .SetParameter("from", fromId)
                        .SetParameter("to", toId)
                        .List();
            foreach (GeneratedUpdate item in list)
                session.Refresh(item);

            list = session.CreateQuery(@"from ReceivedUpdate ru where ru.CreationDate>:lastDate and (ru.ReceivedBy.Id=:from or ru.ReceivedBy.Id=:to or ru.ReceivedFrom.Id=:from or ru.ReceivedFrom.Id=:to)")
                        .SetParameter("lastDate", lastDate)
                        .SetParameter("from", fromId)
                        .SetParameter("to", toId)
                        .List();
            foreach (ReceivedUpdate item in list)
                session.Refresh(item);
        }

        /// <summary>
        /// Gives the newest confirmed update, by highest Id, that fromId generated for toId.
        /// SetMaxResults(1) keeps UniqueResult from throwing when several match. The result is null
        /// when none match.
        /// </summary>
        public GeneratedUpdate GetLastConfirmedUpdate(long fromId, long toId)
        {
            return
                session.CreateQuery("from GeneratedUpdate up where up.GeneratedFor.Id=? and up.GeneratedBy.Id=? and up.Confirmed=1 order by up.Id desc")
                    .SetParameter(0, toId)
                    .SetParameter(1, fromId)
                    .SetMaxResults(1)
                    .UniqueResult<GeneratedUpdate>();
        }

        /// <summary>
        /// Gives the newest record, by highest Id, of an update that receivedById got from fromId,
        /// confirmed or not.
        /// </summary>
        public ReceivedUpdate GetLastReceivedUpdate(long receivedById, long fromId)
        {
            return
                session.CreateQuery("from ReceivedUpdate ru where ru.ReceivedFrom.Id=? and ru.ReceivedBy.Id=?  order by ru.Id desc")
                    .SetParameter(0, fromId)
                    .SetParameter(1, receivedById)
                    .SetMaxResults(1)
                    .UniqueResult<ReceivedUpdate>();
        }

        public CentralAppServer GetCentralAppServer()
        {
            // Assumes there is a single CentralAppServer row; more than one makes UniqueResult
            // throw.
            return session.CreateQuery("from CentralAppServer").UniqueResult<CentralAppServer>();
        }
        /// <summary>
        /// Oldest first: ordered by Generation, and by ReceiveDate within a generation.
        /// </summary>
        public IList<ReceivedUpdate> GetReceivedUpdates(long recievedByID, long fromId)
        {
            return
                session.CreateQuery(@"from ReceivedUpdate ru 
                    where ru.ReceivedFrom.Id=? and ru.ReceivedBy.Id=?
                    order by ru.Generation, ru.ReceiveDate")
                    .SetParameter(0, fromId)
                    .SetParameter(1, recievedByID)
                    .List<ReceivedUpdate>();
        }
        /// <summary>
        /// Parameter order differs from the name order: toId binds GeneratedFor and fromId binds
        /// GeneratedBy. The result is ordered by Generation, then GenerationDate.
        /// </summary>
        public IList<GeneratedUpdate> GetGeneratedUpdates(long toId, long fromId)
        {
            return
                session.CreateQuery(@"from GeneratedUpdate gu 
                    where gu.GeneratedFor.Id=? and gu.GeneratedBy.Id=?
                    order by gu.Generation, gu.GenerationDate")
                    .SetParameter(0, toId)
                    .SetParameter(1, fromId)
                    .List<GeneratedUpdate>();
        }
    }
}
