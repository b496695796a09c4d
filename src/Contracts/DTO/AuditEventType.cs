// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Тип события журнала аудита.
    /// </summary>
    public enum AuditEventType
    {
    }
}
