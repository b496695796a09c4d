/*
 * A worker order type for vacations that adds no members; Vacation.VacationOrder refers to it.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders.WorkerOrders
{
    [RussianNames("Приказ об отпуске")]
    public class VacationOrder : WorkerOrder
    {
    }
}
