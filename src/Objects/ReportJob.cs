/*
 * A stored report request: query date, work period, study year and server ids as plain longs,
 * report and status types, a byte remark and a link to the computed report.
 */
using System;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class ReportJob : StuderObject
    {
        public virtual DateTime QueryDate { get; set; }

        public virtual Period WorkPeriod { get; set; }

        public virtual long StudyYearId { get; set; }

        public virtual long AppServerId { get; set; }

        public virtual ReportType ReportType { get; set; }

        public virtual StatusType StatusType { get; set; }

        public virtual byte[] Remark { get; set; }

        public virtual CalculatedReport CalculatedReport { get; set; }

    }
}
