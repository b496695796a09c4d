using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 6 отчета ОШ-1: численность работников.
    /// </summary>
    [Serializable]
    public class OSH1T6Info
    {
        public string T6_1 { get; set; }
        public string T6_2 { get; set; }
        public string T6_3 { get; set; }
    }
}
