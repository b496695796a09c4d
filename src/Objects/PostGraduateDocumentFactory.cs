/*
 * Creates a PostGraduateDocument with empty Document, EducationDocumentType, PostGraduateType and
 * Specialization objects attached, so each of the four nested members can be filled right after
 * creation; typeAccessor and context go unused.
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
  public class PostGraduateDocumentFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new PostGraduateDocument()
        {          
          Document = new Contracts.DTO.Components.Document(),
          EducationDocumentType = new EducationDocumentType(),
          PostGraduateType = new PostGraduateEducationType(),
          Specialization = new Specialization()
        };
		}
  }
}
