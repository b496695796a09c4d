/*
 * Release from basic school with a certificate. It inherits all state from BasicSchoolOutOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске со справкой из основной школы", "Приказ о выпуске со справкой из основной школы")]
	public class SpravkaBasicSchoolOutOrder : BasicSchoolOutOrder
	{
	}
}
