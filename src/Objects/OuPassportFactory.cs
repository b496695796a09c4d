/*
 * Creates an OuPassport with empty manager Fio, Vedomstvo, property type, legal form and address
 * objects attached.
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
	public class OuPassportFactory : IObjectFactory
  {
    public object CreateInstance( TypeAccessor typeAccessor, InitContext context )
		{
			// Director is nested three deep, Worker to Person to Fio, so the director's name parts
			// can be set without creating any level first.
			return new OuPassport()
        {
          EmployeeManager = new Fio(),
          Vedomstvo  = new BossInstitutionType(),
          PropertyType = new PropertyType(),
          JuridicalForm = new JuridicalFormType(),
          Address      = new Address(),
					Director     = new Worker() { Person = new Person() { Fio = new Fio() } }
        };
		}
	}
}
