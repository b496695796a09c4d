using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Таблица 6 отчёта СВ-1 (состав обучающихся вечерних классов).
    /// </summary>
    [Serializable]
    public class DtoSv1Table6
    {
        /// <summary>
        /// Женщины среди обучающихся.
        /// </summary>
        public int Women { get; set; }
    }
}
