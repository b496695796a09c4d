/*
 * Creates a QualificationUpgrade with six nested members pre-filled with empty objects, reason,
 * period, upgrade document, education document type, upgrade type and institution, so their fields
 * can be written directly after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class QualificationUpgradeFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new QualificationUpgrade()
        {          
          Reason = new QualificationUpgradeReason(),
          Period = new Period(),
          Document = new QualificationUpgradeDocument(),
          DocumentType = new EducationDocumentType(),
          UpgradeType = new UpgradeType(),
          Institution = new UpgOrganisationType()
        };
		}
  }
}
