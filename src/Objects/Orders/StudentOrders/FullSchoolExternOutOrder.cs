/*
 * Release from full secondary school under external study. All state, including the council
 * decision, is inherited.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске учащегося из полной средней школы по системе экстернат","приказ о выпуске из полной средней школы по системе экстернат")]
	public class FullSchoolExternOutOrder : FullSchoolOutOrder
	{
	}
}
