using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 16 отчёта ОШ-1 (иностранные языки): группы и обучающиеся по языкам; T16_5_* -
    /// то же для изучающих второй иностранный язык.
    /// </summary>
    [Serializable]
    public class DtoOSH1T16Info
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
