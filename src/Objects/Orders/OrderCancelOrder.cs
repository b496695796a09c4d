using Contracts.Attributes;
using Contracts.DTO.Components;

namespace DB.Objects.Orders
{
    /// <summary>
    ///     Приказ об отмене приказа
    /// </summary>
    [RussianNamesAttribute("Приказ об отмене приказа", "приказ об отмене приказа")]
    public class OrderCancelOrder : BaseOrder
    {
        /// <summary>
        ///     Приказ, который был отменен
        /// </summary>
        private BaseOrder orderToCancel;
        /// <summary>
        ///     Приказ, который был отменен
        /// </summary>
        [RussianNames("Приказ который отменяем", "")]
        public virtual BaseOrder OrderToCancel
        {
            // The property over an explicit field is virtual so NHibernate can load the cancelled
            // order lazily through a proxy.
            get { return orderToCancel; }
            set { orderToCancel = value; }
        }

        private Fio cancellerFio;
        /// <summary>
        ///     ФИО
        /// </summary>
        [RussianNames("ФИО", "")]
        public virtual Fio CancellerFio
        {
            // Holds the name of the person cancelling as a Fio component, not as a link to a
            // Worker.
            get { return cancellerFio; }
            set { cancellerFio = value; }
        }
        /// <summary>
        ///     Наименование приказа
        /// </summary>
        public static string OrderName = "Приказ об отмене приказа";
    }
}
