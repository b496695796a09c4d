/*
 * Creates an Occupation with an empty OccupationType assigned to Profession, so the profession's
 * fields can be written right after creation.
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
  public class OccupationFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Occupation()
        {
          Profession = new OccupationType()
        };
		}
  }
}
