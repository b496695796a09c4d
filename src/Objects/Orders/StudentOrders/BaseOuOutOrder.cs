/*
 * Base for orders releasing graduates from the school, holding the teacher council decision.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выпуске из ОУ", "")]
	public class BaseOuOutOrder : ExcludeStudentOrder
	{
		/// <summary> Решение педагогического совета</summary>
		[RussianNames("Решение педагогического совета", "")]
		public new virtual TeacherCouncilDecision Decision
		{
			// On the first read, a decision with both values null is created and stored through
			// the setter, so callers never get null.
			get { return decision ?? (Decision = new TeacherCouncilDecision(null, null)); }
			set { decision = value; }
		}
		private TeacherCouncilDecision decision;
	}
}
