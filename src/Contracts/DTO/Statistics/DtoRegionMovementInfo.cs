using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Statistics
{
    /// <summary>
    ///     Число переводов учеников в район и из района.
    /// </summary>
    [Serializable]
    public class DtoRegionMovementInfo
    {
        public string Region { get; set; }
        public long InCount { get; set; }
        public long OutCount { get; set; }
    }
}
