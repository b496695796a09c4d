/*
 * Declares data-access contracts for profile groups and students in profiles, adding date-based
 * lookups to the generic base contract.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Profile;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IProfileGroupDao : IBaseDao<ProfileGroup>
    {
        /// <summary>
        /// Takes a study plan id and a date and returns DTO objects, not ProfileGroup entities.
        /// </summary>
        IList<DtoProfileGroup> GetAll(long studyPlanId, DateTime date);

        bool IsProfileGroupTextUsed(long profileGroupId, string text);
    }

    public interface IStudentInProfileDao : IBaseDao<StudentInProfile>
    {
        IList<StudentInProfile> GetForProfileGroup(long profileGroupId, DateTime date);
    }
}
