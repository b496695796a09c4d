using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik76
{
    /// <summary>
    /// Строка 23 раздела 4 отчёта РИК-76: обучающиеся 1-3 (4) и подготовительных классов по видам
    /// учреждений, в городе и на селе.
    /// </summary>
    [Serializable]
    public class Rik76Razdel423Data
    {
        public string Text { get; set; }
        public string RowNum { get; set; }
        public int CityYoung { get; set; }
        public int CityBasic { get; set; }
        public int CityFull { get; set; }
        public int VillageYoung { get; set; }
        public int VillageBasic { get; set; }
        public int VillageFull { get; set; }
    }
}
