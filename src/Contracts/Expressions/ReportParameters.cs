using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Expressions
{
    /// <summary>
    /// Реквизиты ОУ для шапки отчета.
    /// </summary>
    [Serializable]
    public class ReportParameters
    {
        public string OuName { get; set; }
        public string OKATO { get; set; }
        public string OKFS { get; set; }
        public string OKOGU { get; set; }
        public string OKPO { get; set; }
        public string OuAddress { get; set; }
        public string Phone { get; set; }
    }
}
