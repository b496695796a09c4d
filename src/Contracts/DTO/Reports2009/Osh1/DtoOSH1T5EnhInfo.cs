using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Итоги раздела 5 отчёта ОШ-1: строка 15 по графам 3-5 и строка 16.
    /// </summary>
    [Serializable]
    public class DtoOSH1T5EnhInfo
    {
        public int T5_15_3 { get; set; }
        public int T5_15_4 { get; set; }
        public int T5_15_5 { get; set; }
        public int T5_16 { get; set; }
    }
}
