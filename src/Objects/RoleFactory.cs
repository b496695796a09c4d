/*
 * Creates a Role with an empty ApplicationServer attached, so the server's fields can be set right
 * after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class RoleFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Role()
        {
          ApplicationServer = new ApplicationServer()
        };
		}
  }
}
