/*
 * Free-form order built on BaseOrder that holds only a name and the order text as a byte array,
 * satisfying IArbitraryOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders
{
	[RussianNames("Произвольный приказ", "Приказ, который есть в школе, но никак не отражен в КИАСУО")]
	public class ArbitraryOrder : BaseOrder, IArbitraryOrder
	{
		/// <summary>текст приказа</summary>
		[RussianNames("текст приказа", "")]
		public virtual byte[] Text { get; set; }

		/// <summary>название приказа</summary>
		[RussianNames("название приказа", "")]
		public virtual string Name { get; set; }
	}
}
