/*
 * Server description for the Center server type.
 */
using Contracts;
using Contracts.Services;

namespace DB.SeverInfo
{
	public class CenterServerInfo : BaseServerInfo
	{
		public override bool PrivilegeLevelIsCorrect(Privilege privilege)
		{
			// Accepts a privilege when the PrivilegeLevel of its stored description includes
			// Center, checked through HasValue.
			return PrivilegeDescriptionDao.Get(privilege).PrivilegeLevel.HasValue(PrivilegeLevel.Center);
		}

		public override ApplicationServerType ServerType
		{
			get { return ApplicationServerType.Center; }
		}
	}
}
