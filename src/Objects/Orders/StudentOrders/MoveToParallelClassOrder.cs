/*
 * Transfer to a parallel class with the same three values as MoveToOtherClassOrder: new class,
 * last class and reason. It uses auto-properties and does not derive from that class.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о переводе в параллельный класс", "")]
	public class MoveToParallelClassOrder : StudentOrder 
	{
		/// <summary>Класс</summary>
		[RussianNames("Класс", "")]
		public virtual SchoolClass NewClass { get; set; }

		/// <summary>Причина</summary>
		[RussianNames("Причина", "")]
		public virtual string Reason { get; set; }

		/// <summary>последний класс</summary>
		[RussianNames("последний класс", "")]
		public virtual SchoolClass LastClass { get; set; }
	}
}
