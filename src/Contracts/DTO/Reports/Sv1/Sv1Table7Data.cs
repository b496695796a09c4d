using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Таблица 7 отчета СВ-1: книжный фонд вечерних школ, в тысячах единиц.
    /// </summary>
    [Serializable]
    public class Sv1Table7Data
    {
        public int OuCount { get; set; }
        public double BookCount { get; set; }
        public double StudyBookCount { get; set; }
    }
}
