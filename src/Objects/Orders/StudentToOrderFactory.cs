/*
 * Creates a StudentToOrder link with an empty Student and an empty StudentOrder attached, so both
 * sides of the student-to-order pairing can be filled right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Objects.Orders
{
  public class StudentToOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new StudentToOrder() { Student = new Student(), Order = new StudentOrder() };
    }
  }
}
