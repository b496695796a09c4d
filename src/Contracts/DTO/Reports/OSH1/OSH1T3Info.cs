using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Таблица 3 отчета ОШ-1: число классов-комплектов по ступеням и число малочисленных
    /// классов.
    /// </summary>
    [Serializable]
    public class OSH1T3Info
    {
        public int T3_01 { get; set; }
        public int T3_02 { get; set; }
        public int T3_03 { get; set; }
        public int T3_04 { get; set; }
    }
}
