using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Таблица 7 отчёта СВ-1: книжный фонд вечерних школ, в тысячах единиц.
    /// </summary>
    [Serializable]
    public class DtoSv1Table7
    {
        /// <summary>
        /// Вечерние школы, указавшие книжный фонд.
        /// </summary>
        public int OuCount { get; set; }

        /// <summary>
        /// Книжный фонд, тыс. единиц.
        /// </summary>
        public double BookCount { get; set; }

        /// <summary>
        /// Из него школьных учебников, тыс. единиц.
        /// </summary>
        public double StudyBookCount { get; set; }
    }
}
