/*
 * Exam admission for the full secondary general education course. It inherits the council
 * decision.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о допуске к экзамену за курс полного среднего общего образование", "")]
	public class GrantExamFullSchoolOrder : BaseGrantExamOrder
	{
	}
}
