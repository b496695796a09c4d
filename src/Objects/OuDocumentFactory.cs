/*
 * Creates an OuDocument with an empty OuDocumentType as DocumentType, so the type's fields can be
 * set immediately after creation.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using BLToolkit.Reflection;
using DB.Objects;
using Contracts;
using System.ComponentModel.DataAnnotations;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
  public class OuDocumentFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new OuDocument()
        {
          DocumentType = new OuDocumentType()
        };
    }
  }
}
