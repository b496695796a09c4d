/*
 * Creates WorkerContact objects for BLToolkit whose ContactLocation is already an empty
 * ContactLocationType rather than null.
 */
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class WorkerContactFactory : BLToolkit.Reflection.IObjectFactory
    {

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new WorkerContact
				{
					ContactLocation = new ContactLocationType()
				};
		}
	}
}
