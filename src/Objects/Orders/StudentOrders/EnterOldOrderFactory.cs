/*
 * Creates an EnterOldOrder with an empty WhereFromType assigned to WhereFrom, so the origin's
 * fields can be filled right after creation; both arguments are ignored.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.StudentOrders;

namespace DB.Objects.Orders.StudentOrders
{
  public class EnterOldOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new EnterOldOrder()
        {
          WhereFrom = new Contracts.DTO.Dictionaries.WhereFromType()
        };
    }
  }
}
