/*
 * Creates an EducationDocument whose Document and EducationDocType members already hold empty
 * objects from the Components and Dictionaries namespaces, so their fields can be filled without
 * null checks.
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
  public class EducationDocumentFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new EducationDocument()
        {
          Document = new Contracts.DTO.Components.Document(), 
          EducationDocType = new Contracts.DTO.Dictionaries.EducationDocType()
        };
		}
  }
}
