/*
 * Links one Worker to one WorkerOrder as its own persistent record, so a cancellation flag can be
 * kept for each worker and order pair rather than only on the order.
 */
using Contracts.Attributes;

namespace DB.Objects.Orders
{
    [RussianNamesAttribute("Приказ-работник", "Отношение приказ - работник")]
    public class WorkerToOrder : StuderObject
    {
        /// <summary>
        ///     Отменен
        /// </summary>
        [RussianNames("отменен", "")]
        public virtual bool Cancelled { get; set; }

        /// <summary>
        ///     сотрудник
        /// </summary>
        [RussianNames("сотрудник", "")]
        public virtual Worker Worker { get; set; }

        /// <summary>
        ///     приказ
        /// </summary>
        [RussianNames("приказ", "")]
        public virtual WorkerOrder Order { get; set; }
    }
}
