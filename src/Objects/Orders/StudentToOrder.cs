/*
 * Separate entity that pairs one StudentOrder with one Student per row.
 */
using Contracts.Attributes;
using DB.Objects.Orders.StudentOrders;

namespace DB.Objects.Orders
{
	[RussianNames("Приказ Ученик","")]
	public class StudentToOrder : StuderObject
	{
		/// <summary>
		/// Приказ по ученику
		/// </summary>
		[RussianNames("Приказ по ученику")]
		public virtual StudentOrder Order { get; set; }
		
		/// <summary>
		/// Ученик
		/// </summary>
		[RussianNames("Ученик")]
		public virtual Student Student { get; set; }
	}
}
