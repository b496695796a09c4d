using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 17 отчета ОШ-1: углубленное изучение предметов.
    /// </summary>
    [Serializable]
    public class OSH1T17Info
    {
        public string T17_1 { get; set; }
        public string T17_2 { get; set; }
        public int T17_3 { get; set; }
        public int T17_4 { get; set; }
        public int T17_5 { get; set; }
        public int T17_6 { get; set; }
        public int T17_7 { get; set; }
        public int T17_8 { get; set; }
        public int T17_9 { get; set; }
        public int T17_10 { get; set; }
    }
}
