/*
 * Creates an AfterSchool whose AfterSchoolActivity already holds an empty object, so its nested
 * fields can be written right after creation; both arguments are ignored.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects
{
  public class AfterSchoolFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
			return new AfterSchool()
        {
          AfterSchoolActivity = new Contracts.DTO.Dictionaries.AfterSchoolActivityType()
        };
		}
  }
}
