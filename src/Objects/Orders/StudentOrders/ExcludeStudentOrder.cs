/*
 * Common base for orders about a student leaving the school.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ об уходе ученика", "")]
	public class ExcludeStudentOrder : StudentOrder
	{
	}
}
