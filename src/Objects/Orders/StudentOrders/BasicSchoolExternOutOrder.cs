/*
 * Release from basic school under external study. It inherits everything, including the lazily
 * created council decision.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске из общей средней школы по системе экстернат","приказ о выпуске из общей школы по системе экстернат")]
	public class BasicSchoolExternOutOrder : BasicSchoolOutOrder
	{
	}
}
