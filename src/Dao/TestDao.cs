using System;
using System.Collections.Generic;
using System.Linq;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for tests. A server sees the tests organised by itself or by a server above it;
    /// reports also take the tests organised by the servers below it.
    /// </summary>
    public class TestDao : BaseDao<Test>, ITestDao
    {
        public IList<Test> GetAll(ApplicationServer appServer)
        {
            return GetOrganisedBy(SelfAndParents(appServer));
        }

        public IList<Test> GetAllForReport(ApplicationServer appServer)
        {
            return GetOrganisedBy(SelfAndParents(appServer).Concat(appServer.GetChildServerIds()).ToList());
        }

        /// <summary>
        /// The test itself may be changed only before its period begins.
        /// </summary>
        public bool TestEditable(long testId, DateTime date)
        {
            return TestMatches(testId, date, ":date < t.Period.BeginDate");
        }

        /// <summary>
        /// Participants may be changed until the end of the test period, that day included.
        /// </summary>
        public bool TestParticipantsEditable(long testId, DateTime date)
        {
            return TestMatches(testId, date, ":date <= t.Period.EndDate");
        }

        /// <summary>
        /// Marks may be entered within the test period, both ends included.
        /// </summary>
        public bool TestMarksEditable(long testId, DateTime date)
        {
            return TestMatches(testId, date, ":date between t.Period.BeginDate and t.Period.EndDate");
        }

        public bool CheckParticipantInSubject(long testId, long subjId)
        {
            return session.CreateQuery(@"select count(s.Id) from Test t join t.Subjects s
where t.Id = :testId and s.Id = :subjId")
                .SetParameter("testId", testId)
                .SetParameter("subjId", subjId)
                .UniqueResult<long>() > 0;
        }

        private IList<Test> GetOrganisedBy(IList<long> serverIds)
        {
            return session.CreateQuery("from Test t where t.Organizer.Id in (:serverIds) order by t.Period.BeginDate")
                .SetParameterList("serverIds", serverIds)
                .List<Test>();
        }

        /// <summary>
        /// The server's id followed by the ids of the servers above it, nearest first.
        /// </summary>
        private static IList<long> SelfAndParents(ApplicationServer appServer)
        {
            var ids = new List<long>();
            for (var server = appServer; server != null; server = server.Parent)
                ids.Add(server.Id);
            return ids;
        }

        /// <summary>
        /// condition is a fixed HQL fragment over t and :date; false for an unknown test.
        /// </summary>
        private bool TestMatches(long testId, DateTime date, string condition)
        {
            return session.CreateQuery("select count(t.Id) from Test t where t.Id = :testId and " + condition)
                .SetParameter("testId", testId)
                .SetParameter("date", date)
                .UniqueResult<long>() > 0;
        }
    }
}
