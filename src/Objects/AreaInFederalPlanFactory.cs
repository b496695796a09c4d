/*
 * Creates an AreaInFederalPlan with empty ClassInFederalPlan and SubjectArea objects in place, so
 * their fields can be set directly after creation; the accessor and context go unused.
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
  public class AreaInFederalPlanFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new AreaInFederalPlan()
        {            
          ClassInFederalPlan = new ClassTypeInFederalPlan(),
          SubjectArea = new SubjectArea(),
        };
		}
  }
}
