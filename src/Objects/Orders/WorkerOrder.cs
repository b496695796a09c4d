/*
 * Adds no members; orders concerning workers derive from it.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders
{
    [RussianNamesAttribute("Приказ по работникам")]
    public class WorkerOrder : BaseOrder
    {
    }
}
