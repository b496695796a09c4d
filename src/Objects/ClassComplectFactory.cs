/*
 * Creates a ClassComplect with an empty StudyPlan attached so its fields can be filled
 * immediately; the typeAccessor and context arguments are not used.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Components;

namespace DB.Objects
{
  public class ClassComplectFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new ClassComplect()
        {
          StudyPlan = new StudyPlan()
        };
		}
  }
}
