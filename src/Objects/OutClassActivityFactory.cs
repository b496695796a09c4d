/*
 * Creates an OutClassActivity with empty ActivityPlace and Activity type objects, so the place and
 * activity fields can be written right after creation; both arguments are ignored.
 */
using System.Diagnostics;
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class OutClassActivityFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new OutClassActivity()
        {
          ActivityPlace = new OutClassActivityPlaceType(),
          Activity = new OutClassActivityType()
        };
		}
  }
}
