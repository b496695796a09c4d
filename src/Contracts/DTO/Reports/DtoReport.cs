using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports
{
    /// <summary>
    /// Данные отчета: тип отчета и ошибки, найденные при его построении. Базовый класс всех
    /// отчетов, которые возвращают генераторы.
    /// </summary>
    [Serializable]
    public class DtoReport
    {
        public DtoReport()
        {
            Errors = new ReportErrors();
        }

        public ReportType ReportType { get; set; }

        /// <summary>
        /// Created empty with the report, so a generator can add to it at once.
        /// ReportGenerator.Sum tells Summator to ignore ReportError, so a summed report gets a
        /// new, empty list.
        /// </summary>
        public ReportErrors Errors { get; set; }
    }
}
