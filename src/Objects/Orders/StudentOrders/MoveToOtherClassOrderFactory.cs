/*
 * Creates a MoveToOtherClassOrder with LastClass and NewClass as two separate empty SchoolClass
 * objects, so filling one never changes the other.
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
  public class MoveToOtherClassOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new MoveToOtherClassOrder() { LastClass = new SchoolClass(), NewClass = new SchoolClass() };
    }
  }
}
