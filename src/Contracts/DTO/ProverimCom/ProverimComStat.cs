using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.ProverimCom
{
    /// <summary>
    ///     Заполненность отметок по занятию: классы, число учеников и число пустых отметок.
    /// </summary>
    [Serializable]
    public class ProverimComStat
    {
        public long LessonId { get; set; }
        public string Subject { get; set; }
        /// <summary>
        ///     Классы через запятую, например "5А, 5Б".
        /// </summary>
        public string Classes { get; set; }
        public int StudentCount { get; set; }
        public int EmptyMarks { get; set; }
    }
}
