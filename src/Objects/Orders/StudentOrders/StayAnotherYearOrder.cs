/*
 * Keeps students in their grade for another year. Its only state is the inherited decision.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ на оставленных на повторный год", "")]
	public class StayAnotherYearOrder : MoveClassUpDownOrder
	{
	}
}
