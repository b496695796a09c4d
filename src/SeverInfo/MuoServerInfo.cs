/*
 * Server info for a Muo server: a privilege is accepted only when HasValue reports Local for the
 * PrivilegeLevel in its description.
 */
using Contracts;
using Contracts.Services;

namespace DB.SeverInfo
{
    public class MuoServerInfo : BaseServerInfo
    {
        public override bool PrivilegeLevelIsCorrect(Privilege privilege)
        {
            return PrivilegeDescriptionDao.Get(privilege).PrivilegeLevel.HasValue(PrivilegeLevel.Local);
        }

        public override ApplicationServerType ServerType
        {
            get { return ApplicationServerType.Muo; }
        }
    }
}
