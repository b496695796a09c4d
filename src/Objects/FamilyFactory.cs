/*
 * Creates a Family with an empty Income and two empty FamilyFeatureType objects.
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
  public class FamilyFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      // FamilyFeature1 and FamilyFeature2 get distinct instances, so setting one never alters the
      // other.
      return new Family()
        {
          FamilyFeature2 = new FamilyFeatureType(),
          FamilyFeature1 = new FamilyFeatureType(),
          Income         = new FamilyIncomeType()
        };
		}
  }
}
