/*
 * A student leaving the school. It records reason and destination as one ReasonToPlaceType value,
 * and the leaving address and the grounds as free-text strings.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о выбытии из ОУ", "")]
	public class LeaveOuOrder : ExcludeStudentOrder
	{
		/// <summary>Причина и место выбытия</summary>
		[RussianNames("Причина и место выбытия", "")]
		public virtual ReasonToPlaceType ReasonToPlace { get; set; }

		/// <summary>адрес выбытия</summary>
		[RussianNames("адрес выбытия", "")]
		public virtual string LeavingAddress { get; set; }

		/// <summary>основание</summary>
		[RussianNames("основание", "")]
		public virtual string Reason { get; set; }
	}
}
