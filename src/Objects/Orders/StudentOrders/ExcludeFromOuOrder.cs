/*
 * Expulsion of a student, carrying the teacher council decision. Unlike BaseOuOutOrder's, this
 * Decision is a plain property and can be null.
 */
using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ об исключении ученика", "")]
	public class ExcludeFromOuOrder : ExcludeStudentOrder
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
