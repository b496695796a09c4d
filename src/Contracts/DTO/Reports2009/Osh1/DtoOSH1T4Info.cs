using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 4 отчёта ОШ-1 (классы и обучающиеся по параллелям): наименование, номер
    /// строки и графы 3-13.
    /// </summary>
    [Serializable]
    public class DtoOSH1T4Info
    {
        public string T4_1 { get; set; }
        public string T4_2 { get; set; }
        public int T4_3 { get; set; }
        public int T4_4 { get; set; }
        public int T4_5 { get; set; }
        public int T4_6 { get; set; }
        public int T4_7 { get; set; }
        public int T4_8 { get; set; }
        public int T4_9 { get; set; }
        public int T4_10 { get; set; }
        public int T4_11 { get; set; }
        public int T4_12 { get; set; }
        public int T4_13 { get; set; }
    }
}
