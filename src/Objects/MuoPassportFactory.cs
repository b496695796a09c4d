/*
 * Creates a MuoPassport whose ApplicationServer is an empty RegionAppServer and whose Address is
 * an empty Address, so both can take field values immediately.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class MuoPassportFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new MuoPassport()
        {
          ApplicationServer = new RegionAppServer(),
          Address = new Address()
        };
		}
  }
}
