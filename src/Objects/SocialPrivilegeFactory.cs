/*
 * Creates SocialPrivilege objects for BLToolkit with both nested parts, Document and Privilege,
 * already present as new empty objects.
 */
using Contracts.DTO.Components;

namespace DB.Objects
{
	public class SocialPrivilegeFactory : BLToolkit.Reflection.IObjectFactory
	{

		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new SocialPrivilege
				{
					Document = new SocialPrivilegeDocument(),
					Privilege = new AttestationDocument()
				};
		}
	}
}
