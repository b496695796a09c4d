/*
 * Creates an Award whose CreatedByOrder is an empty StudentBonusOrder and whose Name is an empty
 * StudentBonusType, so both can take field values right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.StudentOrders;

namespace DB.Objects
{
  public class AwardFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Award()
        {
          CreatedByOrder = new StudentBonusOrder(),
          Name = new Contracts.DTO.Dictionaries.StudentBonusType()
        };
		}
  }
}
