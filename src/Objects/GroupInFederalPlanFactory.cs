/*
 * Creates a GroupInFederalPlan with an empty AreaInFederalPlan already assigned, so the area's
 * fields can be written straight after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class GroupInFederalPlanFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new GroupInFederalPlan()
        {
          AreaInFederalPlan = new AreaInFederalPlan(),
        };
		}
  }
}
