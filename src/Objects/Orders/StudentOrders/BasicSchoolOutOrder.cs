/*
 * Release from basic school. It adds nothing to BaseOuOutOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске учащегося из основной школы", "")]
	public class BasicSchoolOutOrder : BaseOuOutOrder
	{
	}
}
