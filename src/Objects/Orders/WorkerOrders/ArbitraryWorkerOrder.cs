/*
 * Worker-order version of the free-form order, holding a name and the order text as a byte array.
 * It satisfies IArbitraryOrder, like the general and student variants.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.WorkerOrders
{
	[RussianNames("Произвольный приказ по сотрудникам", "Приказ, который есть в школе, но никак не отражен в КИАСУО")]
	public class ArbitraryWorkerOrder : WorkerOrder, IArbitraryOrder
	{
		/// <summary>текст приказа</summary>
		[RussianNames("текст приказа", "")]
		public virtual byte[] Text { get; set; }

		/// <summary>название приказа</summary>
		[RussianNames("название приказа", "")]
		public virtual string Name { get; set; }
	}
}
