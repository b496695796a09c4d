/*
 * Builds a Muo report with DoGenerate, then fills its Parameters through FillParamsMuo.
 */
using System.Collections.Generic;
using Contracts.DTO.Reports;
using DB.Objects;

namespace DB.Reports
{
    public abstract class MuoReportGenerator : ReportGenerator
    {
        public override DtoReport Generate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            // The cast throws if DoGenerate returns another report type.
            DtoMuoReport report = (DtoMuoReport)DoGenerate(notVerifiedOuList, year);
            report.Parameters = FillParamsMuo(notVerifiedOuList, year);

            return report;
        }
    }
}
