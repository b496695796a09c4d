using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.OSH1
{
    /// <summary>
    /// Строка таблицы 14 отчета ОШ-1; незаполненные ячейки остаются null.
    /// </summary>
    [Serializable]
    public class OSH1T14Info
    {
        public string T14_1 { get; set; }
        public string T14_2 { get; set; }
        public string T14_3 { get; set; }
        public string T14_4 { get; set; }
        public string T14_5 { get; set; }
        public string T14_6 { get; set; }
    }
}
