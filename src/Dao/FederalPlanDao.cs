/*
 * Returns the GroupInFederalPlan rows that belong to one ClassInFederalPlan id by joining each
 * group to its AreaInFederalPlan and filtering on that area's class link, while the generic base
 * supplies the FederalStudyPlan operations.
 */
using System.Collections.Generic;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Dao
{
  public class FederalPlanDao : BaseDao<FederalStudyPlan>, IFederalPlanDao
  {
    public IList<GroupInFederalPlan> GetGroupInFederalPlan(long classTypeInFederalPlanId)
    {
      return session.CreateQuery(@"select gp  
                    from GroupInFederalPlan gp, AreaInFederalPlan ap 
                    where gp.AreaInFederalPlan = ap and ap.ClassInFederalPlan.Id = :id")
        .SetParameter("id", classTypeInFederalPlanId).List<GroupInFederalPlan>();
    }
  }
}
