using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Раздел 7 отчёта ОШ-1 (сменность): классы и обучающиеся в первую и во вторую смену.
    /// </summary>
    [Serializable]
    public class DtoOSH1T7Info
    {
        public string T7_1 { get; set; }
        public string T7_2 { get; set; }
        public int T7_3 { get; set; }
        public int T7_4 { get; set; }
        public int T7_5 { get; set; }
        public int T7_6 { get; set; }
    }
}
