/*
 * Creates Worker objects for BLToolkit with Person (holding its own Fio), Ou, occupation,
 * dictionary entries, both addresses and MedicalInsurance pre-built as empty objects.
 */
namespace DB.Objects
{
	public class WorkerFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// RegAddress and LiveAddress are separate Address instances, so editing one does not
			// change the other.
			return new Worker
			{
				Person = new Person { Fio = new Contracts.DTO.Components.Fio() },
				Ou = new Ou(),
				PrimaryOccupation = new Occupation(),				
				Qualification = new Contracts.DTO.Dictionaries.QualificationType(),
				Citizenship = new Contracts.DTO.Dictionaries.CitizenshipType(),
				MaritalStatus = new Contracts.DTO.Dictionaries.MaritalStatusType(),
				RegAddress = new Address(),
				LiveAddress = new Address(),
				MedicalInsurance = new MedicalInsurance()
			};
		}
	}
}
