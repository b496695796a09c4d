/*
 * Creates Student objects for BLToolkit with each listed nested member pre-built as an empty
 * object, including a Person that carries its own Fio, so a new student starts with no null
 * address, dictionary entry or family record.
 */
using Contracts.DTO.Dictionaries;
using Person = DB.Objects.Person;

namespace DB.Objects
{
	/// <summary>
	/// Фабрика создания объекта ученик
	/// </summary>
	public class StudentFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// The two addresses and the three AfterSchool members are separate instances, so
			// filling one leaves the others untouched.
			return new Student
			{
				RegAddress = new Address(),
				LiveAddress = new Address(),
				Person = new Person
					{
						Fio = new Contracts.DTO.Components.Fio()
					},
				Citizenship = new CitizenshipType(),
				NativeLanguage = new LanguageType(),
				MedicalInsurance = new MedicalInsurance(),
				AfterCorrectionSchoolActivity = new AfterSchool(),
				AfterFullSchoolActivity = new AfterSchool(),
				AfterBasicSchoolActivity = new AfterSchool(),
				Orphan = new Orphan(),
				Deviation = new Deviation(),
				Family = new Family()
			};
		}
	}
}
