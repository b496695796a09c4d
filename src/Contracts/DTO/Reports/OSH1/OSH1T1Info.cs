using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 1 отчета ОШ-1: язык обучения или изучаемый язык и число учеников по
    /// классам.
    /// </summary>
    [Serializable]
    public class OSH1T1Info
    {
        public string T1_1 { get; set; }
        public string T1_2 { get; set; }
        public int T1_3 { get; set; }
        public int T1_4 { get; set; }
        public int T1_5 { get; set; }
        public int T1_6 { get; set; }
        public int T1_7 { get; set; }
        public int T1_8 { get; set; }
        public int T1_9 { get; set; }
        /// <summary>
        /// Total of columns 3-9.
        /// </summary>
        public int T1_10 { get; set; }
    }
}
