/*
 * Builds the Rik76 report over only the Ou entries flagged IsInternatSchool, passing them to the
 * base Calculate and tagging the result Rik76Internats.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using DB.Objects;

namespace DB.Reports.Rik76 {
    public class Rik76InternatsReportGenerator : Rik76ReportGenerator {
        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year) {
            var internats = ouList.Where(t => t.IsInternatSchool).ToList();
            var result = Calculate(internats, year);
            // Set after Calculate, overwriting whatever type the returned report carries.
            result.ReportType = ReportType.Rik76Internats;
            return result;
        }
    }
}
