/*
 * Creates a Parent with an empty Person attached, so the person's fields can be set right after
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
  public class ParentFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new Parent() { Person = new Person() };
    }
  }
}
