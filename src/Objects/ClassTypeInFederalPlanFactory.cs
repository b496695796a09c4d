/*
 * Creates a ClassTypeInFederalPlan with an empty FederalStudyPlan assigned to FederalPlan, so the
 * plan's fields can be written without a null check.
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
  public class ClassTypeInFederalPlanFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new ClassTypeInFederalPlan()
        {            
          FederalPlan = new FederalStudyPlan()
        };
		}
  }
}
