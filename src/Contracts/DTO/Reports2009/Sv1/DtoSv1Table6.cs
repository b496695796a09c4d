using System;
using System.Collections.Generic;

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

        /// <summary>
        /// Строки по возрасту: 01 — все обучающиеся вечерних классов, 02 — из них в 10-12 классах.
        /// </summary>
        public List<DtoSv1Table6Line> Lines { get; set; }
    }
}
