/*
 * Creates a JobCancelOrder with empty JobCharacter, WorkerQualification, Rating, Job and Stavka
 * objects, so each of the five nested members can be filled right after creation, the same set
 * JobSuggestedOrderFactory fills.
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
  public class JobCancelOrderFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new JobCancelOrder()
        {
          JobCharacter = new JobCharacter(),
          WorkerQualification = new QualificationType(),
          Rating = new WorkerRating(),
          Job = new Job(),
          Stavka = new Stavka()
        };
    }
  }
}
