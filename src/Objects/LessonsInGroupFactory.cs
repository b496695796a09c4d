/*
 * Creates a LessonsInGroup link with an empty StudentGroup and an empty Lesson attached, so both
 * sides can receive field values right after creation.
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
  public class LessonsInGroupFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new LessonsInGroup()
        {
          Group = new StudentGroup(),
          Lesson = new Lesson()
        };
		}
  }
}
