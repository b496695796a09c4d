using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 1 отчёта ОШ-1 (языки обучения и изучения): наименование, номер строки и
    /// обучающиеся по классам; T1_10 - всего.
    /// </summary>
    [Serializable]
    public class DtoOSH1T1Info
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
        public int T1_10 { get; set; }
    }
}
