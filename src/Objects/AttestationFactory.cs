/*
 * Creates an Attestation with its document, reason, the creating AttestationFinishedOrder, old
 * qualification, old and new ratings, and order organ each holding a new empty object.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Objects
{
  public class AttestationFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      // OldRating and Rating get two separate WorkerRating instances, so writing one never changes
      // the other.
      return new Attestation()
        {
          Document = new Contracts.DTO.Components.AttestationDocument(),
          Reason = new Contracts.DTO.Components.AttestationReason(),
          CreatedByOrder = new AttestationFinishedOrder(),
          OldQualification = new Contracts.DTO.Dictionaries.QualificationType(),
          OldRating = new Contracts.DTO.Dictionaries.WorkerRating(),
          Rating = new Contracts.DTO.Dictionaries.WorkerRating(),
          OrderOrgan = new Contracts.DTO.Dictionaries.PrikazOrganType()
        };
		}
  }
}
