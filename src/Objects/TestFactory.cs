/*
 * Creates a Test with an empty Period and an empty ApplicationServer as Organizer, so both can be
 * filled right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class TestFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Test()
        {
          Period = new Contracts.DTO.Components.Period(),
          Organizer = new ApplicationServer(),
        };
		}
  }
}
