/*
 * Builds the Rik83 report for evening schools. It keeps only the institutions flagged as evening
 * schools, passes them and the study year to the inherited CollectInfo, and tags the result as the
 * evening report type.
 */
namespace DB.Reports.Rik83 {
    using System.Collections.Generic;
    using System.Linq;

    using Contracts.DTO.Dictionaries;
    using Contracts.DTO.Reports;
    using Contracts.DTO.Reports.Rik83;
    using Contracts.Services;

    using DB.Objects;

    /// <summary>
    /// Реализует формирование рик83 для вечерних школ.
    /// </summary>
    public class Rik83EveningSchoolsReportGenerator : Rik83ReportGenerator {

        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            var data = CollectInfo(ouList.Where(t => t.IsEveningSchool).ToList(), year);
            data.ReportType = ReportType.Visual83Vechir;

            return data;
        }
    }
}
