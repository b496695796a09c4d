using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.WorkerAge
{
    /// <summary>
    /// Отчет о возрастном составе работников: по должностям (таблица 1) и по полу (таблица 2).
    /// </summary>
    [Serializable]
    public class WorkerAgeReportData : DtoReport
    {
        public WorkerAgeReportData()
        {
            Table1 = new List<WorkerAgeLine>();
            Table2 = new List<WorkerAgeLine>();
        }

        public List<WorkerAgeLine> Table1 { get; set; }
        public List<WorkerAgeLine> Table2 { get; set; }
    }
}
