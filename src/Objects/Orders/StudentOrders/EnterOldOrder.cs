/*
 * Arrival of a student from elsewhere. It records the kind of origin as a WhereFromType and the
 * origin address as free text.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Приказ о прибытии в ОУ", "")]
	public class EnterOldOrder : IncludeStudentOrder 
	{
		/// <summary>откуда прибыл</summary>
		[RussianNames("Откуда прибыл", "")]
		public virtual WhereFromType WhereFrom { get; set; }

		/// <summary>адрес, откуда прибыл</summary>
		[RussianNames("адрес, откуда прибыл", "")]
		public virtual string WhereFromAddress { get; set; }
	}
}
