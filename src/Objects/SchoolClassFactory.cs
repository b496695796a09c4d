/*
 * Creates a SchoolClass with empty Period, LanguageType, Ukp, ClassMaster worker and StudyPlan
 * objects in place, so each of these five nested members can be filled directly after creation.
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
	public class SchoolClassFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
			return new SchoolClass()
        {
          Period          = new Period(),
          Language        = new LanguageType(),
          Ukp             = new Ukp(),
          ClassMaster     = new Worker(),
          StudyPlan       = new StudyPlan()
        };
		}
  }
}
