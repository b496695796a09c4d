/*
 * Reads and deletes profile groups through NHibernate HQL. GetAll first builds DTOs for the groups
 * of one study plan whose study-year period contains the date. It then runs a grouped query that
 * counts student memberships whose student-in-class period also contains that date, and copies
 * each count onto the DTO with the same Id. IsProfileGroupTextUsed checks a text against every
 * other group. Delete removes a group together with all its memberships.
 */
using System;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Profile;
using DB.Dao.Interfaces;
using DB.Objects;
using NHibernate;
using System.Linq;

namespace DB.Dao
{
    public class ProfileGroupDao : BaseDao<ProfileGroup>, IProfileGroupDao
    {
        public System.Collections.Generic.IList<DtoProfileGroup> GetAll(long studyPlanId, DateTime date)
        {
            var res = session.CreateQuery(@"
select new DtoProfileGroup(pg.Id, pg.ClassType, pg.Text, pg.ProfileType)
from ProfileGroup pg
where pg.StudyPlan.Id = :studyPlanId
and :date between pg.StudyPlan.StudyYear.Period.BeginDate and pg.StudyPlan.StudyYear.Period.EndDate")
                .SetParameter("studyPlanId", studyPlanId)
                .SetParameter("date", date)
                .List<DtoProfileGroup>();

            // The join and the group by return rows only for groups that have at least one
            // matching student, so a group with no students keeps Count null rather than 0.
            var counts = session.CreateQuery(@"
select pg.Id, count(sip.StudentInClass.Id)
from ProfileGroup pg, StudentInProfile sip
where pg.StudyPlan.Id = :studyPlanId
and sip.ProfileGroup.Id=pg.Id
and :date between pg.StudyPlan.StudyYear.Period.BeginDate and pg.StudyPlan.StudyYear.Period.EndDate
and :date between sip.StudentInClass.Period.BeginDate and sip.StudentInClass.Period.EndDate
group by pg.Id")
                .SetParameter("studyPlanId", studyPlanId)
                .SetParameter("date", date)
                .List<object[]>().ToDictionary(t => (long) t[0], t => (long) t[1]);

            foreach (var dtoProfileGroup in res.Where(t => counts.ContainsKey(t.Id)))
            {
                dtoProfileGroup.Count = counts[dtoProfileGroup.Id];
            }

            return res;
        }


        public bool IsProfileGroupTextUsed(long profileGroupId, string text)
        {
            // There is no study-plan filter here: a group in any plan with the same text counts as
            // a use.
            return session.CreateQuery(@"
select count(pg.Id)
from ProfileGroup pg
where pg.Id <> :id
and pg.Text = :text")
                .SetParameter("id", profileGroupId)
                .SetParameter("text", text)
                .UniqueResult<long>() > 0;
        }

        public override void Delete(ProfileGroup obj)
        {
            // All memberships of the group are removed whatever their dates, and before the group
            // itself, so no StudentInProfile is left pointing at a deleted group.
            var sipList = session.CreateQuery("from StudentInProfile sip where sip.ProfileGroup.Id=:profileGroupId")
                .SetParameter("profileGroupId", obj.Id)
                .List<StudentInProfile>();
            foreach (var studentInProfile in sipList)
            {
                session.Delete(studentInProfile);
            }
            session.Delete(obj);
        }
    }
}
