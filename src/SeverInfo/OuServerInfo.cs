/*
 * Server info for an Ou server, which accepts privileges for which HasValue reports Ou on the
 * described level. A test subclass also admits two specific privileges.
 */
using Contracts;
using Contracts.Services;

namespace DB.SeverInfo
{
    public class OuServerInfo : BaseServerInfo
    {
        public override bool PrivilegeLevelIsCorrect(Privilege privilege)
        {
            return PrivilegeDescriptionDao.Get(privilege).PrivilegeLevel.HasValue(PrivilegeLevel.Ou);
        }

        public override ApplicationServerType ServerType
        {
            get { return ApplicationServerType.Ou; }
        }
    }

    public class TestOuServerInfo : OuServerInfo
    {
        public override bool PrivilegeLevelIsCorrect(Privilege privilege)
        {
            // The base check runs first, so the description lookup still happens. The two listed
            // privileges pass even when that check fails.
            return base.PrivilegeLevelIsCorrect(privilege)
                   || privilege == Privilege.IsparavlenieOsibkiRdFio
                   || privilege == Privilege.IsparavlenieOsibkiRdData;
        }
    }
}
