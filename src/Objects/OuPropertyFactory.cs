/*
 * Creates an OuProperty with an empty Ou and an empty StudyYear attached, so both can receive
 * field values directly after creation.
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
  public class OuPropertyFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new OuProperty()
        {
          Ou = new Ou(),
          StudyYear = new StudyYear()
        };
    }
  }
}
