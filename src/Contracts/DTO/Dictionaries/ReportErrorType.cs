// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Важность ошибки отчёта (первый аргумент ReportError). The old and the 2009 generators
    /// report the same cases with different names (Error/Excay, ReportError/Critical,
    /// ReportTypeError/Danger); those names are aliases.
    /// </summary>
    public enum ReportErrorType
    {
        Information,

        /// <summary>ОУ исключено из отчёта или данные сомнительны.</summary>
        Warning,
        Danger = Warning,
        ReportTypeError = Warning,

        /// <summary>Ошибка в данных.</summary>
        Error,
        Critical = Error,
        Excay = Error,
        INVALIDDATA = Error,
        ReportError = Error
    }
}
