/*
 * Release from full school with a certificate. It inherits everything from FullSchoolOutOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске со справкой из полной школы", "Приказ о выпуске со справкой из полной школы")]
	public class SpravkaFullSchoolOutOrder : FullSchoolOutOrder
	{
	}
}
