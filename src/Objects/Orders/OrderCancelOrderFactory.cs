/*
 * Creates an OrderCancelOrder with an empty Fio for the canceller and an empty BaseOrder as the
 * order to cancel, so both accept field values immediately after creation.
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
  public class OrderCancelOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new OrderCancelOrder()
      {
        CancellerFio = new Contracts.DTO.Components.Fio(),
        OrderToCancel = new BaseOrder()
      };
    }
  }
}
