using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 17 отчёта ОШ-1 (углублённое изучение): группы и обучающиеся по ступеням;
    /// T17_6 и T17_10 - итоги.
    /// </summary>
    [Serializable]
    public class DtoOSH1T17Info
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
