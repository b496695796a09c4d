/*
 * Release from full secondary school. It adds nothing to BaseOuOutOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске учащегося из полной средней школы","")]
	public class FullSchoolOutOrder : BaseOuOutOrder
	{
	}
}
