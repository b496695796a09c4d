/*
 * Creates Vacation objects for BLToolkit with both periods, the worker, the vacation order and the
 * extra vacation type pre-built as empty objects.
 */
using Contracts.DTO.Dictionaries;
using DB.Objects.Orders.WorkerOrders;

namespace DB.Objects
{
    /// <summary>
    /// Фабрика создания объекта отпуск работника
    /// </summary>
    public class VacationFactory : BLToolkit.Reflection.IObjectFactory
    {
		public object CreateInstance(BLToolkit.Reflection.TypeAccessor typeAccessor, BLToolkit.Reflection.InitContext context)
		{
			// VacationPeriod and WorkingPeriod are distinct Period instances, so setting one
			// leaves the other as it was.
			return new Vacation
			{
				VacationPeriod = new Contracts.DTO.Components.Period(),
				WorkingPeriod = new Contracts.DTO.Components.Period(),
				Worker = new Worker(),
				VacationOrder = new VacationOrder(),
				ExtraVacationType = new VacationType()
			};
		}
    }
}
