using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders.WorkerOrders
{
    /// <summary>
    ///     Приказ о направлении в командировку
    /// </summary>
    [RussianNamesAttribute("Приказ о направлении в командировку", "Приказ о направлении в командировку")]
    public class BusinessTripOrder : WorkerOrder
    {
        /// <summary>
        ///     место назначения
        /// </summary>
        [RussianNames("место назначения", "")]
        public virtual string Destination { get; set; }

        /// <summary>
        ///     количество дней
        /// </summary>
        [RussianNames("количество дней", "")]
        public virtual int Duration { get; set; }

        /// <summary>
        ///     цель
        /// </summary>
        [RussianNames("цель", "")]
        public virtual string Purpose { get; set; }

        /// <summary>
        ///     за счет средств
        /// </summary>
        [RussianNames("за счет средств", "")]
        public virtual string WhoPays { get; set; }

        /// <summary>
        ///     Основание
        /// </summary>
        [RussianNames("Основание", "")]
        public virtual ReasonDocument Reason { get; set; }

        /// <summary>
        ///     Период
        /// </summary>
        [RussianNames("Период", "")]
        public virtual Period TripPeriod { get; set; }
    }
}
