/*
 * Extends the base DAO for FederalStudyPlan with a query that returns the GroupInFederalPlan rows
 * for one classTypeInFederalPlanId.
 */
using System.Collections.Generic;

using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Interfaces
{
    public interface IFederalPlanDao : IBaseDao<FederalStudyPlan>
    {
        IList<GroupInFederalPlan> GetGroupInFederalPlan(long classTypeInFederalPlanId);
    }
    
}
