using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Таблица отчета: заголовок, номер и строки.
    /// </summary>
    [Serializable]
    public class ReportTable
    {
        public ReportTable(string title, string number)
        {
            Title = title;
            Number = number;
        }

        public string Title { get; set; }
        public string Number { get; set; }
        public List<ReportLine> Lines { get; set; }
    }
}
