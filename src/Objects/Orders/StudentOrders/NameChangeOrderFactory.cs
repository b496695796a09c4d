/*
 * Creates a NameChangeOrder with separate empty Fio objects for the new and old names and an empty
 * StudentDocument, so old and new name parts never share one instance.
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
  public class NameChangeOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new NameChangeOrder() 
        { 
          NewFio = new Contracts.DTO.Components.Fio(),
          OldFio = new Contracts.DTO.Components.Fio(), 
          Document = new StudentDocument() 
        };
    }
  }
}
