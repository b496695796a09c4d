/*
 * Common base for orders that switch a student to another form of study.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о переводе на другой вид обучения", "")]
	public class ChangeStudyTypeOrder : StudentOrder
	{
	}
}
