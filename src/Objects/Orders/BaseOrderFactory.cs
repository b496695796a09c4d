/*
 * Creates a BaseOrder with an empty OrderInfo attached, so order header fields can be set straight
 * away; the type built is always BaseOrder whatever the accessor describes.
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
  public class BaseOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new BaseOrder()
      {
        OrderInfo = new OrderInfo()
      };
    }
  }
}
