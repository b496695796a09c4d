using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 6 отчёта СВ-1: обучающиеся по возрасту (до 15, 16-17, 18-29, 30 и старше).
    /// </summary>
    [Serializable]
    public class DtoSv1Table6Line
    {
        public int Age15andBelow { get; set; }
        public int Age1617 { get; set; }
        public int Age1829 { get; set; }
        public int Age30andElder { get; set; }
    }
}
