using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 16 отчета ОШ-1: изучение иностранных языков.
    /// </summary>
    [Serializable]
    public class OSH1T16Info
    {
        public string T16_1 { get; set; }
        public string T16_2 { get; set; }
        public int T16_3 { get; set; }
        public int T16_4 { get; set; }
        public int T16_5 { get; set; }
        public int T16_6 { get; set; }
        public int T16_7 { get; set; }
        public int T16_8 { get; set; }
        public int T16_9 { get; set; }
        public int T16_10 { get; set; }

        /// <summary>
        /// Second foreign language counts of the band, added up into the row "05".
        /// </summary>
        public int T16_5_3 { get; set; }
        public int T16_5_4 { get; set; }
        public int T16_5_5 { get; set; }
        public int T16_5_6 { get; set; }
        public int T16_5_7 { get; set; }
        public int T16_5_8 { get; set; }
        public int T16_5_9 { get; set; }
        public int T16_5_10 { get; set; }
    }
}
