using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.StudentsInClass
{
    /// <summary>
    /// Список учеников школы.
    /// </summary>
    [Serializable]
    public class StudentsInClassReportData : DtoReport
    {
        public List<StudentsInClassInfo> Table { get; set; }
    }
}
