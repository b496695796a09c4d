/*
 * Creates an AttestationFinishedOrder with an empty ReasonDocument as Protocol and an empty
 * QualificationType, so the protocol and qualification fields can be written directly after
 * creation; both arguments are ignored.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.WorkerOrders;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
  public class AttestationFinishedOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new AttestationFinishedOrder()
        {
          Protocol = new ReasonDocument(),
          QualificationType = new QualificationType()
        };
    }
  }
}
