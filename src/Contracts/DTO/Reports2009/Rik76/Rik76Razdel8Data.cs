using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Раздел 8 отчёта РИК-76: учреждения с органом самоуправления и с попечительским советом.
    /// </summary>
    [Serializable]
    public class Rik76Razdel8Data
    {
        public int SelfGovernment { get; set; }
        public int PopSovet { get; set; }
    }
}
