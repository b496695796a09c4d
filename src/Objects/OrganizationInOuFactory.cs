/*
 * Creates an OrganizationInOu with an empty Fio for BossFio and an empty JuridicalFormType, so the
 * boss name and legal form fields can be set directly after creation.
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
  public class OrganizationInOuFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
    {
      return new OrganizationInOu()
        {
					BossFio = new Fio(), 
          JuridicalFormType = new JuridicalFormType()
        };
    }
  }
}
