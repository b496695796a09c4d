/*
 * Looks up the entry for one class type within a federal plan.
 */
using Contracts.DTO.Dictionaries;
using DB.Objects;

namespace DB.Dao.Interfaces
{
    public interface IClassTypeInFederalPlanDao : IBaseDao<ClassTypeInFederalPlan>
    {
        ClassTypeInFederalPlan Get(long federalPlanId, ClassType classType);
    }
}
