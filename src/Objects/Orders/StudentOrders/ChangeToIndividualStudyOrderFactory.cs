/*
 * Creates a ChangeToIndividualStudyOrder with an empty SchoolClass in ToClass, so the target
 * class's fields can be written without a null check.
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
  public class ChangeToIndividualStudyOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new ChangeToIndividualStudyOrder() { ToClass = new SchoolClass() };
    }
  }
}
