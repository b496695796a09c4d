/*
 * Declares an order that carries a name and its text as raw bytes.
 */
namespace DB.Objects.Orders
{
	public interface IArbitraryOrder
	{
		byte[] Text { get; set; }

		string Name { get; set; }
	}
}
