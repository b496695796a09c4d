/*
 * Profile-group data access on top of the base DAO: listing the groups of one study plan, and
 * checking whether a text is already used.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Profile;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IProfileGroupDao : IBaseDao<ProfileGroup>
    {
        IList<DtoProfileGroup> GetAll(long studyPlanId, DateTime date);
        bool IsProfileGroupTextUsed(long profileGroupId, string text);
    }
}
