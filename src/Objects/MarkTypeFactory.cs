/*
 * Creates a MarkType with an empty Lesson assigned, so the lesson's fields can be set without a
 * null check after creation.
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
  public class MarkTypeFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
			return new MarkType()
        {
          Lesson = new Lesson()
        };
		}
  }
}
