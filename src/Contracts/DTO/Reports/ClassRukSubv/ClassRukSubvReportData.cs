using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassRukSubv
{
    /// <summary>
    /// Отчет по выплатам за классное руководство (субвенции): таблицы для городских и сельских
    /// учреждений.
    /// </summary>
    [Serializable]
    public class ClassRukSubvReportData : DtoReport
    {
        public List<ClassRukSubvLine> CityTable { get; set; }
        public List<ClassRukSubvLine> VillageTable { get; set; }
        public string Date { get; set; }
    }
}
