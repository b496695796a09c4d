/*
 * Creates Stavka objects for BLToolkit with all six reference members pre-set to new empty
 * objects, so none of them starts null.
 */
namespace DB.Objects
{
	public class StavkaFactory : BLToolkit.Reflection.IObjectFactory
	{

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// Each call builds its own sub-objects, so two instances from this factory never share
			// a nested object.
			return new Stavka
			{
				JobCharacter = new Contracts.DTO.Dictionaries.JobCharacter(),
				Period = new Contracts.DTO.Components.Period(),
				Worker = new Worker(),
				Job = new Job(),
				Qualification = new Contracts.DTO.Dictionaries.QualificationType(),
				Rating = new Contracts.DTO.Dictionaries.WorkerRating()
			};
		}
	}
}
