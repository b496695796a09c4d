using System;
using Contracts.DTO.Reports.D4;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 8 отчета СВ-1: строка Д-4 по вечерним школам.
    /// </summary>
    [Serializable]
    public class Sv1Table8Line : D4Line
    {
        public void AddLine(Sv1Table8Line line)
        {
            var sum = this + line;
            City = sum.City;
            Village = sum.Village;
            CityAndVillage = sum.CityAndVillage;
        }
    }
}
