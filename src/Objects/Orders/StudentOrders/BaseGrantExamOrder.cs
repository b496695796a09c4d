/*
 * Common base for orders admitting students to exams, carrying the teacher council decision.
 * Unlike BaseOuOutOrder, its Decision can stay null.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о допуске к экзаменам", "")]
	public class BaseGrantExamOrder : StudentOrder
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
