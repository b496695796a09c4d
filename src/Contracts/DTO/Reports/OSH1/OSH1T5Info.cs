using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 5 отчета ОШ-1: распределение учеников по году рождения.
    /// </summary>
    [Serializable]
    public class OSH1T5Info
    {
        public string T5_1_1 { get; set; }
        public string T5_1_2 { get; set; }
        public string T5_2 { get; set; }
        public string T5_3 { get; set; }
        public string T5_4 { get; set; }
        public string T5_5 { get; set; }
    }
}
