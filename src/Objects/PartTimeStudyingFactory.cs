/*
 * Creates a PartTimeStudying with an empty PostGraduateEducationType as StudyingIn, so its fields
 * can be filled immediately after creation without a null check.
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
  public class PartTimeStudyingFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new PartTimeStudying()
        {
          StudyingIn = new PostGraduateEducationType()
        };
		}
  }
}
