using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Таблица 3 отчёта СВ-1: строки по группам классов и сведения из характеристик учреждений с
    /// вечерними классами.
    /// </summary>
    [Serializable]
    public class DtoSv1Table3
    {
        public List<DtoSv1Table3Line> Lines { get; set; }

        public int FinishedCommonEarlier { get; set; }
        public int FinishedCommonLastYear { get; set; }
        public int FinishedEveningEarlier { get; set; }
        public int FinishedEveningLastYear { get; set; }
        public int InVillages { get; set; }
        public int StudiedCommonLastYear { get; set; }
        public int SessionModeStudents { get; set; }
        public int StudyingInYoungGroups { get; set; }
    }
}
