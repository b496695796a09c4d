using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Expressions
{
    /// <summary>
    /// Реквизиты органа управления образованием для шапки сводного отчета.
    /// </summary>
    [Serializable]
    public class RegionReportParameters
    {
        public string BossFio { get; set; }
        public string ExecFio { get; set; }
        public string Okato { get; set; }
        public string Okpo { get; set; }
        public string Okogu { get; set; }
        public string OrgAddr { get; set; }
        public string OrganizationName { get; set; }
        public string OrgTel { get; set; }
        public DateTime ReportDate { get; set; }
    }
}
