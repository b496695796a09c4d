/*
 * Base for orders moving students up or down through grades, carrying the teacher council
 * decision. Decision is a plain property and can be null, and the next-class, repeat-year and
 * conditional-move orders inherit it.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о движении учеников вверх/вниз по классам", "движение  - вверх или вниз")]
	public class MoveClassUpDownOrder : StudentOrder
	{
		/// <summary>Решение педагогического совета</summary>
		[RussianNames("Решение педагогического совета", "")]
		public new virtual TeacherCouncilDecision Decision
		{
			get { return decision; }
			set { decision = value; }
		}
		private TeacherCouncilDecision decision;
	}
}
