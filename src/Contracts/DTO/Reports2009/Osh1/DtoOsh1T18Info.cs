using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела 18 отчёта ОШ-1 (профили 10-12 классов): профиль, номер строки, классы и
    /// обучающиеся.
    /// </summary>
    [Serializable]
    public class DtoOsh1T18Info
    {
        public string T18_1 { get; set; }
        public string T18_2 { get; set; }
        public long T18_3 { get; set; }
        public long T18_4 { get; set; }
    }
}
