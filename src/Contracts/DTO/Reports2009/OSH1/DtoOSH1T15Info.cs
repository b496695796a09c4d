using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.OSH1
{
    /// <summary>
    /// Строка раздела 15 отчёта ОШ-1 (выбывшие обучающиеся): причина выбытия, код строки и выбывшие
    /// из 1-4, 5-9 и 10-12 классов.
    /// </summary>
    [Serializable]
    public class DtoOSH1T15Info
    {
        public string T15_1 { get; set; }
        public string T15_2 { get; set; }
        public int T15_3 { get; set; }
        public int T15_4 { get; set; }
        public int T15_5 { get; set; }
    }
}
