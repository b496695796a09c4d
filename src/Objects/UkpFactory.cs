/*
 * Creates a Ukp with an empty Address and an empty Ou attached, so both can be filled after
 * creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class UkpFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Ukp()
        {
          Address = new Address(),
          Ou = new Ou()
        };
		}
  }
}
