using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D9.Table2
{
    /// <summary>
    /// Строка таблицы 2 отчёта Д-9: значение по всем учреждениям и по учреждениям для детей-сирот.
    /// </summary>
    [Serializable]
    public class DtoD9Table2Line : ReportLine
    {
        public string Name { get; set; }
        public string LineNumber { get; set; }
        public double AllOu { get; set; }
        public double OrphanOu { get; set; }
    }
}
