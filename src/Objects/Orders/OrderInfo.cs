using System;
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;

namespace DB.Objects.Orders
{
    /// <summary>
    /// Common heading data of an order. An annulled order is recognised by IsAnnulated;
    /// AnnulatedOrderNumber gives the number such an order carries.
    /// </summary>
    [RussianNames("Информация о приказе")]
    public class OrderInfo : StuderObject
    {
        /// <summary>
        /// A const is compiled into every assembly that uses it, so a changed value only takes
        /// effect after those assemblies are rebuilt.
        /// </summary>
        public const string AnnulatedOrderNumber = "00-00-000";

        /// <summary>
        ///     Номер приказа
        /// </summary>
        [RussianNames("Номер", "")]
        public virtual string Number { get; set; }

        /// <summary>
        ///     Дата
        /// </summary>
        [RussianNames("Дата", "")]
        public virtual DateTime? OrderDate { get; set; }

        /// <summary>
        ///     Тип приказа
        /// </summary>
        [RussianNames("Тип приказа", "")]
        public virtual OrderType OrderType { get; set; }

        /// <summary>
        ///     Глава ОУ
        /// </summary>
        [RussianNames("Лицо подписавшее приказ", "")]
        public virtual Stavka Boss { get; set; }

        /// <summary>
        ///     ОУ, где этот приказ издан.
        /// </summary>
        [RussianNames("ОУ издавшее приказ", "")]
        public virtual Ou Ou { get; set; }

        /// <summary>
        ///     Учебный год
        /// </summary>
        [RussianNames("Учебный год", "")]
        public virtual StudyYear StudyYear { get; set; }
        /// <summary>
        ///     Приказ об отмене приказа
        /// </summary>
        [RussianNames("Приказ которым отменен", "")]
        public virtual OrderCancelOrder CancelledBy { get; set; }

        /// <summary>
        ///     Приказ аннулирован
        /// </summary>
        [RussianNames("Приказ аннулирован", "")]
        public virtual bool IsAnnulated { get; set; }
    }
}
