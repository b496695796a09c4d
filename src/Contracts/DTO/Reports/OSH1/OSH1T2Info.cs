using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 2 отчета ОШ-1: класс и численность обучающихся, переведенных из него в
    /// следующий класс по итогам прошлого учебного года.
    /// </summary>
    [Serializable]
    public class OSH1T2Info
    {
        public string T2_1 { get; set; }
        public string T2_2 { get; set; }
        public int T2_3 { get; set; }
    }
}
