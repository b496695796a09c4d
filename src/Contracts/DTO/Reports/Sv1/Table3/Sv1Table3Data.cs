using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Таблица 3 отчета СВ-1: строки по ступеням и сведения о выпускниках.
    /// </summary>
    [Serializable]
    public class Sv1Table3Data
    {
        public List<Sv1Table3Line> Lines { get; set; }
        public int FinishedCommonLastYear { get; set; }
        public int FinishedCommonEarlier { get; set; }
        public int FinishedEveningLastYear { get; set; }
        public int FinishedEveningEarlier { get; set; }
        public int StudiedCommonLastYear { get; set; }
        public int InVillages { get; set; }
        public int SessionModeStudents { get; set; }
        public int StudyingInYoungGroups { get; set; }
    }
}
