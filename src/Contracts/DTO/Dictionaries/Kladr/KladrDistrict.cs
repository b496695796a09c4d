using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries.Kladr
{
    /// <summary>
    /// Район КЛАДР.
    /// </summary>
    [Serializable]
    public class KladrDistrict : Kladr
    {
        /// <summary>
        /// Id региона, в который входит район.
        /// </summary>
        public virtual long RegionId { get; set; }
    }
}
