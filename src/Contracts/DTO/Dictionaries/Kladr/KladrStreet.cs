using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries.Kladr
{
    /// <summary>
    /// Улица КЛАДР.
    /// </summary>
    [Serializable]
    public class KladrStreet : Kladr
    {
        /// <summary>
        /// Id населённого пункта, в котором улица.
        /// </summary>
        public virtual long SettlementId { get; set; }

        /// <summary>
        /// Почтовый индекс.
        /// </summary>
        public virtual string PostIndex { get; set; }
    }
}
