/*
 * Creates a SchoolPreparationRepair with an empty Period and an empty SchoolPreparationName, so
 * both nested members can take field values directly after creation; the arguments are unused.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Components;

namespace DB.Objects
{
  public class SchoolPreparationRepairFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new SchoolPreparationRepair()
        {
          Period = new Period(),
          SchoolPreparationName = new SchoolPreparationName(),
        };
		}
  }
}
