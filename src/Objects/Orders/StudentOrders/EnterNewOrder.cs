/*
 * Admission of a new student to the school. It adds nothing to IncludeStudentOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о зачислении в ОУ", "")]
	public class EnterNewOrder : IncludeStudentOrder
	{
	}
}
