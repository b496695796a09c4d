/*
 * Adds to the base DAO a lookup of one profile group's students that are valid on a date.
 */
using System;
using System.Collections.Generic;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IStudentInProfileDao : IBaseDao<StudentInProfile>
    {
        IList<StudentInProfile> GetForProfileGroup(long profileGroupId, DateTime date);
    }
}
