/*
 * Creates a BaseGrantExamOrder whose Decision already holds an empty TeacherCouncilDecision, so
 * the decision's fields can be written without first creating the component.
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
  public class BaseGrantExamOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new BaseGrantExamOrder() 
      {
        Decision = new Contracts.DTO.Components.TeacherCouncilDecision(),
      };
    }
  }
}
