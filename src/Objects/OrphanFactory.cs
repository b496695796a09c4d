/*
 * Creates an Orphan with an empty OrphanHomeType assigned to Home, so its fields can be written
 * right after creation without a null check.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class OrphanFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Orphan()
        {
          Home = new Contracts.DTO.Dictionaries.OrphanHomeType()
        };
		}
  }
}
