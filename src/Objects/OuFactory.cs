/*
 * Creates an Ou whose ApplicationServer is an empty SchoolAppServer and whose Passport is an empty
 * OuPassport, so both can be filled right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class OuFactory: IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new Ou()
      {
        ApplicationServer = new SchoolAppServer(),
        Passport = new OuPassport()
      };
    }
  }
}
