/*
 * Exam admission for the basic general education course. It adds nothing.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о допуске к экзамену за курс основного общего образование", "")]
	public class GrantExamBasicSchoolOrder : BaseGrantExamOrder
	{
	}
}
