using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Сведения о приказе.
    /// </summary>
    [Serializable]
    public class DtoOrderInfo : DtoIdentified
    {
        public string Number { get; set; }
        public DateTime? OrderDate { get; set; }
        public OrderType OrderType { get; set; }
        /// <summary>
        ///     Лицо, подписавшее приказ
        /// </summary>
        public DtoSigner Boss { get; set; }
        public long? OuId { get; set; }
        public long? StudyYearId { get; set; }
        /// <summary>
        ///     Приказ, которым отменён
        /// </summary>
        public long? CancelledById { get; set; }
        public bool IsAnnulated { get; set; }
    }
}
