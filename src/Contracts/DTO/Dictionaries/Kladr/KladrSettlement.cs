using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries.Kladr
{
    /// <summary>
    /// Населённый пункт КЛАДР.
    /// </summary>
    [Serializable]
    public class KladrSettlement : Kladr
    {
        /// <summary>
        /// Id района, в который входит населённый пункт.
        /// </summary>
        public virtual long DistrictId { get; set; }
    }
}
