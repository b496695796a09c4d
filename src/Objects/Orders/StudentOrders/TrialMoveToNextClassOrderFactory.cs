/*
 * Creates a TrialMoveToNextClassOrder with an empty Subject and an empty SchoolClass as
 * SourceClass, so both nested members accept field values immediately after creation.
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
  public class TrialMoveToNextClassOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new TrialMoveToNextClassOrder() { Subject = new Subject(), SourceClass = new SchoolClass() };
    }
  }
}
