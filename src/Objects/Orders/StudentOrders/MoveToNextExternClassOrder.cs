/*
 * Same fields as MoveToNextClassOrder, but for external study. It derives from
 * MoveClassUpDownOrder rather than from MoveToNextClassOrder, so a type test for
 * MoveToNextClassOrder does not match it.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о переводе в следующий класс по системе экстернат", "")]
	public class MoveToNextExternClassOrder : MoveClassUpDownOrder
	{
		/// <summary>Класс</summary>
		[RussianNames("Класс", "")]
		public virtual ClassType NewClassType { get; set; }

		/// <summary>предыдущий класс</summary>
		[RussianNames("предыдущий класс", "")]
		public virtual ClassType OldClassType { get; set; }

	}
}
