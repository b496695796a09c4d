/*
 * Creates a BusinessTripOrder with an empty Period for TripPeriod and an empty ReasonDocument for
 * Reason, so both can take field values immediately after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.WorkerOrders;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.WorkerOrders
{
  public class BusinessTripOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new BusinessTripOrder()
        {
          TripPeriod = new Period(),
          Reason = new ReasonDocument()
        };
    }
  }
}
