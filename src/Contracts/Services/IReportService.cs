using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Отчеты.
    /// </summary>
    public interface IReportService
    {
        /// <summary>
        /// Генератор отчета reportType, приведенный к типу T.
        /// </summary>
        T GetReportGenerator<T>(ReportType reportType);
    }
}
