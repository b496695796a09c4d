using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Osh1
{
    /// <summary>
    /// Строка раздела ОШ-1 с одним значением: наименование, номер строки и значение - числом
    /// (Osh1T2Data) или текстом (Osh1T2DataString).
    /// </summary>
    [Serializable]
    public class DtoOSH1T2Info
    {
        public string Osh1T2Name { get; set; }
        public string Osh1T2Lnum { get; set; }
        public int Osh1T2Data { get; set; }
        public string Osh1T2DataString { get; set; }
    }
}
