using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 5 отчёта ОШ-1 (обучающиеся по возрасту): год рождения, возраст, номер строки
    /// и значения текстом (в графе 5 может стоять "X").
    /// </summary>
    [Serializable]
    public class DtoOSH1T5Info
    {
        public string T5_1_1 { get; set; }
        public string T5_1_2 { get; set; }
        public string T5_2 { get; set; }
        public string T5_3 { get; set; }
        public string T5_4 { get; set; }
        public string T5_5 { get; set; }
    }
}
