/*
 * Creates a JobSwitchOrder with empty objects only for the Old-prefixed members, job character,
 * qualification, rating, job and stavka; any other members keep whatever the JobSwitchOrder
 * constructor gives them.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using DB.Objects.Orders.WorkerOrders;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.WorkerOrders
{
  public class JobSwitchOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new JobSwitchOrder()
        {
          OldJobCharacter = new JobCharacter(),
          OldWorkerQualification = new QualificationType(),
          OldRating = new WorkerRating(),
          OldJob = new Job(),
          OldStavka = new Stavka()
        };
    }
  }
}
