using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 14 отчёта ОШ-1 (кружки): значения текстом, как введены в характеристиках
    /// учреждения.
    /// </summary>
    [Serializable]
    public class DtoOSH1T14Info
    {
        public string T14_1 { get; set; }
        public string T14_2 { get; set; }
        public string T14_3 { get; set; }
        public string T14_4 { get; set; }
        public string T14_5 { get; set; }
        public string T14_6 { get; set; }
    }
}
