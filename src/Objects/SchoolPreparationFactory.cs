/*
 * Creates a SchoolPreparation with an empty StudyYear and an empty Ou attached, so both can be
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
  public class SchoolPreparationFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new SchoolPreparation()
        {
          StudyYear = new StudyYear(),
          Ou        = new Ou()
        };
		}
  }
}
