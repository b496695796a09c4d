using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка отчёта РИК-76 с одним значением: текст, номер строки и итог.
    /// </summary>
    [Serializable]
    public class Rik76OneValueData
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int Itogo { get; set; }
    }
}
