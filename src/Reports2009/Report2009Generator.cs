/*
 * Extends the report base with a date-aware DoGenerate. The inherited two-argument path calls
 * Generate with the year's GosReportDate, and Generate fills the regional parameters for a
 * DtoMuoReport. When the call arrives through the base Generate, those parameters are filled again
 * there.
 */
using System;
using System.Collections.Generic;
using Contracts.DTO.Reports;
using DB.Objects;

namespace DB.Reports2009
{
    public abstract class Report2009Generator : Reports.ReportGenerator
    {
        protected abstract DtoReport DoGenerate(IList<Ou> ouList, StudyYear year, DateTime date);

        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            return Generate(ouList, year, year.GosReportDate);
        }

        public virtual DtoReport Generate(IList<Ou> notVerifiedOuList, StudyYear year, DateTime date)
        {
            var report = DoGenerate(notVerifiedOuList, year, date);
            if (report is DtoMuoReport)
            {
                ((DtoMuoReport)report).Parameters = FillParamsMuo(notVerifiedOuList, year);
            }
            return report;
        }
    }    
}
