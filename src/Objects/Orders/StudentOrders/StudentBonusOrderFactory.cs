/*
 * Gives BLToolkit a way to create a StudentBonusOrder whose BonusType is already a new, empty
 * StudentBonusType rather than null.
 */
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders.StudentOrders
{
	/// <summary>
	/// Создание экземпляра приказа о поощрения ученика
	/// </summary>
	public class StudentBonusOrderFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// Every call builds a fresh BonusType, so two orders never share one.
			return new StudentBonusOrder
			{
				BonusType = new StudentBonusType()
			};
		}
	}
}
