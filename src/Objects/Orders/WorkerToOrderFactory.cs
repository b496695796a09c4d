/*
 * Creates a WorkerToOrder link with an empty Worker and an empty WorkerOrder attached, so both
 * sides can be filled right after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;

namespace DB.Objects.Orders
{
  public class WorkerToOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new WorkerToOrder() 
      {
        Worker = new Worker() ,
        Order = new WorkerOrder()
      };
    }
  }
}
