/*
 * Pairs an application server ID with an ApplicationServerFlag value.
 */
using Contracts;

namespace DB.Objects
{
	public class Flags
	{
		public virtual long ApplicationServerID { get; set; }

		public virtual ApplicationServerFlag Flag { get; set; }
	}
}
