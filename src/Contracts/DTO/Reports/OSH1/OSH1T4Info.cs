using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 4 отчета ОШ-1: численность классов и учеников; все значения уже
    /// переведены в текст.
    /// </summary>
    [Serializable]
    public class OSH1T4Info
    {
        public string T4_1 { get; set; }
        public string T4_2 { get; set; }
        public string T4_3 { get; set; }
        public string T4_4 { get; set; }
        public string T4_5 { get; set; }
        public string T4_6 { get; set; }
        public string T4_7 { get; set; }
        public string T4_8 { get; set; }
        public string T4_9 { get; set; }
        public string T4_10 { get; set; }
        public string T4_11 { get; set; }
        public string T4_12 { get; set; }
        public string T4_13 { get; set; }
    }
}
