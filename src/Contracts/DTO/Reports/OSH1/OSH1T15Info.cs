using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 15 отчета ОШ-1 (и отчета Д-12): причина выбытия и число выбывших по
    /// ступеням.
    /// </summary>
    [Serializable]
    public class OSH1T15Info
    {
        public string T15_1 { get; set; }
        public string T15_2 { get; set; }
        public int T15_3 { get; set; }
        public int T15_4 { get; set; }
        public int T15_5 { get; set; }
    }
}
