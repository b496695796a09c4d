using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 6 отчёта ОШ-1 (персонал): должность, номер строки и численность текстом.
    /// </summary>
    [Serializable]
    public class DtoOSH1T6Info
    {
        public string T6_1 { get; set; }
        public string T6_2 { get; set; }
        public string T6_3 { get; set; }
    }
}
