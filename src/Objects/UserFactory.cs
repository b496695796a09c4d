/*
 * Creates User objects for BLToolkit with Worker and ApplicationServer pre-set to new empty
 * objects, so neither reference starts out null.
 */
namespace DB.Objects
{
    public class UserFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return
                new User
                    { 
                        Worker = new Worker(), 
                        ApplicationServer = new ApplicationServer()
                    };
		}
    }
}
