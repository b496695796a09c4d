using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
    /// <summary>
    /// Data access for the class type entries of federal study plans.
    /// </summary>
    public class ClassTypeInFederalPlanDao : BaseDao<ClassTypeInFederalPlan>, IClassTypeInFederalPlanDao
    {
        /// <summary>
        /// Null when the plan has no entry for the class type; UniqueResult throws on two entries.
        /// </summary>
        public ClassTypeInFederalPlan Get(long federalPlanId, ClassType classType)
        {
            return session.CreateQuery(@"from ClassTypeInFederalPlan cl
where cl.FederalPlan.Id = :federalPlanId and cl.ClassType = :classType")
                .SetParameter("federalPlanId", federalPlanId)
                .SetParameter("classType", classType)
                .UniqueResult<ClassTypeInFederalPlan>();
        }
    }
}
