using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Итоговые строки таблицы 5 отчета ОШ-1.
    /// </summary>
    [Serializable]
    public class OSH1T5EnhInfo
    {
        public int T5_15_3 { get; set; }
        public int T5_15_4 { get; set; }
        public int T5_15_5 { get; set; }
        public int T5_16 { get; set; }
    }
}
