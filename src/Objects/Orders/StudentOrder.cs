/*
 * Base type for orders about students. It adds nothing to BaseOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders
{
	[RussianNames("Приказ по ученикам")]
	public class StudentOrder : BaseOrder
	{
	}
}
