using Contracts.Attributes;

namespace DB.Objects.Orders.WorkerOrders
{
    /// <summary>
    ///     Приказ о поощрении работника
    /// </summary>
    [RussianNamesAttribute("Приказ о поощрении работника", "")]
    public class WorkerBonusOrder : WorkerOrder
    {
        /// <summary>
        ///     тип поощрения
        /// </summary>
        [RussianNames("тип поощрения", "")]
        public virtual string BonusType { get; set; }

        /// <summary>
        ///     мотив поощрения
        /// </summary>
        [RussianNames("мотив поощрения", "")]
        public virtual string Motivation { get; set; }

        /// <summary>
        ///     основание поощрения
        /// </summary>
        [RussianNames("основание поощрения", "")]
        public virtual string Reason { get; set; }
    }
}
