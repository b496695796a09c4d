using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Дополнительные строки таблицы 4 отчета ОШ-1.
    /// </summary>
    [Serializable]
    public class OSH1T4EnhInfo
    {
        public int T4_19 { get; set; }
        public int T4_20 { get; set; }
        public int T4_21 { get; set; }
        public int T4_22 { get; set; }
        public int T4_23 { get; set; }
        public int T4_24 { get; set; }
        public int T4_25 { get; set; }
    }
}
