/*
 * Creates a Retraining with empty reason, period, upgrade document and retraining document type
 * objects, the first three of the same component types QualificationUpgradeFactory uses, so all
 * four can be filled directly.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Components;

namespace DB.Objects
{
	public class RetrainingFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new Retraining()
        {          
          Reason = new QualificationUpgradeReason(),
          Period = new Period(),
          Document = new QualificationUpgradeDocument(),
          RetrainingDocument = new RetrainingDocumentType()
        };
		}
  }
}
