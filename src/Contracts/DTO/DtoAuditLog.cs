/*
 * Holds one audit journal record as plain settable properties. The date bounds of DtoAuditFilter
 * refer to ServerTime, and ClientTime is stored separately beside it.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Запись журнала аудита.
    /// </summary>
    [Serializable]
    public class DtoAuditLog
    {
        public AuditEventType EventType { get; set; }
        public string AppServerCode { get; set; }
        public string KiasuoCode { get; set; }
        public DateTime ServerTime { get; set; }
        public DateTime ClientTime { get; set; }
        public string UserName { get; set; }
        public string Text { get; set; }
    }
}
