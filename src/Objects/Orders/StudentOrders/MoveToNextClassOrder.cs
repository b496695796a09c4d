/*
 * Promotion to the next grade. It stores the old and new grade levels as ClassType values rather
 * than concrete classes, and inherits the council decision.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о переводе в следующий класс", "")]
	public class MoveToNextClassOrder : MoveClassUpDownOrder
	{
		/// <summary>Класс</summary>
		[RussianNames("Класс", "")]
		public virtual ClassType NewClassType { get; set; }

		/// <summary>предыдущий класс</summary>
		[RussianNames("предыдущий класс", "")]
		public virtual ClassType OldClassType { get; set; }
	}
}
