/*
 * Common base for orders about a student coming into the school.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о приходе ученика в школу", "")]
	public class IncludeStudentOrder : StudentOrder
	{
	}
}
