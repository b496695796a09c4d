/*
 * Builds the Rik83 report for village schools, taken as every institution not flagged as a city
 * school, so the evening flag plays no part. It collects data through the inherited CollectInfo
 * and tags the result as the village report type.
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
    ///   Реализует формирование рик83 для сельских школ.
    /// </summary>
    public class Rik83VillageReportGenerator : Rik83ReportGenerator
    {
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year)
        {
            var data = CollectInfo(ouList.Where(t => !t.IsCitySchool).ToList(), year);
            data.ReportType = ReportType.Visual83Selo;

            return data;
        }
    }
}
