/*
 * Creates a ChangeToExternStudyTypeOrder with an empty SchoolClass in FromClass, so the source
 * class's fields can be set directly after creation without a null check.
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
  public class ChangeToExternStudyTypeOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new ChangeToExternStudyTypeOrder() { FromClass = new SchoolClass() };
    }
  }
}
