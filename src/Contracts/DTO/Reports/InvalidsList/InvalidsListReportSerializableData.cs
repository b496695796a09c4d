using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InvalidsList
{
    /// <summary>
    /// Список учеников-инвалидов.
    /// </summary>
    [Serializable]
    public class InvalidsListReportSerializableData : DtoReport
    {
        public List<InvalidReportData> Invalids { get; set; }
        public string MuoName { get; set; }
    }
}
