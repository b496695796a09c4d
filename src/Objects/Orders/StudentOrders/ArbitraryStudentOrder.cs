/*
 * Student-order version of the free-form order: a name plus the order text as a byte array, kept
 * in explicit backing fields. It is both a StudentOrder and an IArbitraryOrder.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.StudentOrders
{
	[RussianNames("Произвольный приказ по ученикам", "Приказ, который есть в школе, но никак не отражен в КИАСУО")]
	public class ArbitraryStudentOrder : StudentOrder, IArbitraryOrder
	{
		private byte[] _text;
		private string _name;

		/// <summary>текст приказа</summary>
		[RussianNames("текст приказа", "")]
		public virtual byte[] Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>название приказа</summary>
		[RussianNames("название приказа", "")]
		public virtual string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
