/*
 * Creates a ForeignLanguage with empty Language and Knowledge objects in place, so the language
 * and knowledge fields can be set right after creation.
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
  public class ForeignLanguageFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new ForeignLanguage()
        {            
          Language = new LanguageType(),
          Knowledge = new LanguageKnowledgeType()
        };
		}
  }
}
