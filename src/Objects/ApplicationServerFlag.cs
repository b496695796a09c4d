/*
 * Combinable bit flags of an application server, stored as a long.
 */
namespace DB.Objects
{
	[System.Flags]
	public enum ApplicationServerFlag : long
	{
		None = 0x0,
		AllowMoveToOtherClassOrder = 0x1,
	}
}
