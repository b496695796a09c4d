using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D4
{
    /// <summary>
    /// Значения строки отчета Д-4 по начальным, основным и средним школам.
    /// </summary>
    [Serializable]
    public class D4SchoolStat
    {
        public double BeginnerSchools { get; set; }
        public double BasicSchools { get; set; }
        public double FullSchools { get; set; }
    }
}
