/*
 * Creates a Deviation with empty behavior, health and invalid type objects in place, so each of
 * the three nested members can be filled directly after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class DeviationFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Deviation()
        {
          Behavior = new Contracts.DTO.Dictionaries.BehaviorDeviationType(),
          Health = new Contracts.DTO.Dictionaries.HealthDeviationType(),
          Invalid = new Contracts.DTO.Dictionaries.InvalidType()
        };
		}
  }
}
