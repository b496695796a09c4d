using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D9.Table2
{
    /// <summary>
    /// Строка таблицы 2 отчета Д-9: значение по всем специальным учреждениям и по учреждениям
    /// для детей-сирот.
    /// </summary>
    [Serializable]
    public class D9Table2Line : ReportLine
    {
        public string Name { get; set; }
        public string LineNumber { get; set; }
        public double AllOu { get; set; }
        public double OrphanOu { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static D9Table2Line operator +(D9Table2Line a, D9Table2Line b)
        {
            var result = new D9Table2Line
            {
                Name = a.Name,
                LineNumber = a.LineNumber,
                AllOu = a.AllOu + b.AllOu,
                OrphanOu = a.OrphanOu + b.OrphanOu
            };
            return result;
        }
    }
}
