/*
 * Base for server descriptions that decide which privileges apply on a given server type.
 * Subclasses supply the per-privilege test and the type. The DAO has a public setter but a
 * protected getter, so it is injected from outside and read only by subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.Services;
using DB.Dao.Interfaces;

namespace DB.SeverInfo
{
	public abstract class BaseServerInfo : IServerInfo
	{
		public IPrivilegeDescriptionDao PrivilegeDescriptionDao { protected get; set; }

		public IEnumerable<Privilege> FilterPrivileges(IEnumerable<Privilege> privileges)
		{
			// Where is lazy: the subclass test runs only when the result is enumerated, so the DAO
			// must still be set at that point.
			return privileges.Where(PrivilegeLevelIsCorrect);
		}

		public bool IsFiltered(IEnumerable<Privilege> privileges)
		{
			// An empty sequence counts as already filtered, because All returns true when there
			// are no elements.
			return privileges.All(PrivilegeLevelIsCorrect);
		}

		public abstract bool PrivilegeLevelIsCorrect(Privilege privilege);
		public abstract ApplicationServerType ServerType { get; }
	}
}
