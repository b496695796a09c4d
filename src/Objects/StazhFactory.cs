/*
 * Creates Stazh objects for BLToolkit with Worker and the four StazhRecord members set to new
 * objects.
 */
namespace DB.Objects
{
	public class StazhFactory : BLToolkit.Reflection.IObjectFactory
	{

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// The four records are distinct instances, so changing one does not alter the others.
			return new Stazh {TeachingJob = new StazhRecord(),ExtraPaid = new StazhRecord(), Uninterrupted = new StazhRecord(), TotalStazh = new StazhRecord(), Worker = new Worker()};
		}
	}
}
