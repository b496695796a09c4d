/*
 * Exam admission for full school under external study. It adds nothing.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ о допуске к экзамену за полную школу", "")]
	public class GrantExamFullExternOrder : GrantExamFullSchoolOrder
	{
	}
}
