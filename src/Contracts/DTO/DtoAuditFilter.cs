using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Отбор записей журнала аудита; незаданные (null) условия не применяются.
    /// </summary>
    [Serializable]
    public class DtoAuditFilter
    {
        /// <summary>
        /// Серверное время события не раньше.
        /// </summary>
        public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Серверное время события не позже.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public AuditEventType? EventType { get; set; }
        public string UserName { get; set; }
    }
}
