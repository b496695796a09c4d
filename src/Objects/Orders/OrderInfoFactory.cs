/*
 * Creates an OrderInfo with empty CancelledBy, StudyYear, Ou and Boss objects attached, Boss being
 * a Stavka and CancelledBy an OrderCancelOrder, so each nested member can be filled directly.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.StudentOrders;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Objects.Orders
{
  public class OrderInfoFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new OrderInfo()
      {
        CancelledBy = new OrderCancelOrder(),
        StudyYear = new StudyYear(),
        Ou = new Ou(),
        Boss = new Stavka()
      };
    }
  }
}
