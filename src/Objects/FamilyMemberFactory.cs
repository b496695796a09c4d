/*
 * Creates a FamilyMember with an empty Fio and an empty FamilyMemberType already attached, so name
 * parts and member type fields can be written immediately after creation.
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
  public class FamilyMemberFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
      return new FamilyMember()
        {          
          Fio = new Fio() ,
          FamilyMemberType = new FamilyMemberType()
        };
		}
  }
}
