using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Формы обучения и виды коррекционных классов вечернего учреждения для таблиц отчета СВ-1.
    /// </summary>
    [Serializable]
    public class SchoolData
    {
        public bool TeachesInternally { get; set; }
        public bool TeachesByCorrespondence { get; set; }
        public bool TeachesDeaf { get; set; }
        public bool TeachesBlind { get; set; }
    }
}
