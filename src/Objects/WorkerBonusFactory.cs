/*
 * Creates WorkerBonus objects for BLToolkit with Order pre-set to an empty WorkerOrder and
 * BonusType to an empty WorkerBonusType, so neither starts null.
 */
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
	/// <summary>
	/// Фабрика создания объекта премия работника
	/// </summary>
	public class WorkerBonusFactory : BLToolkit.Reflection.IObjectFactory
	{
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			return new WorkerBonus
			{
				Order = new Orders.WorkerOrder(),
				BonusType = new WorkerBonusType()
			};
		}
	}
}
