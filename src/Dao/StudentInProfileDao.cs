/*
 * Loads the StudentInProfile entities of one profile group whose student-in-class period contains
 * the date. HQL between makes both period ends inclusive, unlike QueryHelpers.OnDate, which leaves
 * out a record ending on that date.
 */
using System;
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    public class StudentInProfileDao : BaseDao<StudentInProfile>, IStudentInProfileDao
    {
        public IList<StudentInProfile> GetForProfileGroup(long profileGroupId, DateTime date)
        {
            return session.CreateQuery(@"from StudentInProfile sip
where sip.ProfileGroup.Id = :profileGroupId
and :date between sip.StudentInClass.Period.BeginDate and sip.StudentInClass.Period.EndDate")
                .SetParameter("profileGroupId", profileGroupId)
                .SetParameter("date", date)
                .List<StudentInProfile>();
        }
    }
}
