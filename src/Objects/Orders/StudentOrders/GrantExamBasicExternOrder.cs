/*
 * Exam admission for basic school under external study. All state, including Decision, comes from
 * the base classes.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("приказ о допуске к экзамену основной школы по системе экстернат", "о допуске к экзамену за основную школу экстерном")]
	public class GrantExamBasicExternOrder : GrantExamBasicSchoolOrder
	{
	}
}
