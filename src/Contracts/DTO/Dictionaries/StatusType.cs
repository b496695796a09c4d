// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Состояние задания на расчёт отчёта (ReportJob.StatusType).
    /// </summary>
    public enum StatusType
    {
        Сформирован,

        Загружен,

        Обработан,

        Проверен,

        Утвержден,

        Объединен,

        ПересчетВыполняется,

        Удален
    }
}
