/*
 * Supplies BLToolkit with new SecurityKey objects whose AppServer is already an empty
 * ApplicationServer instead of null.
 */
namespace DB.Objects
{
	public class SecurityKeyFactory : BLToolkit.Reflection.IObjectFactory
	{

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new SecurityKey
				{
					AppServer = new ApplicationServer(),
				};
		}
	}
}
