using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Таблица 7 отчета ОШ-1: число классов и учеников по сменам.
    /// </summary>
    [Serializable]
    public class OSH1T7Info
    {
        public string T7_1 { get; set; }
        public string T7_2 { get; set; }
        public int T7_3 { get; set; }
        public int T7_4 { get; set; }
        public int T7_5 { get; set; }
        public int T7_6 { get; set; }
    }
}
