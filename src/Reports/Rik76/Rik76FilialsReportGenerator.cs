/*
 * Builds the Rik76 report over only those Ou entries that have a filial info record, passes them
 * to the base Calculate, and tags the result as the filials report type.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.Rik76 {
    public class Rik76FilialsReportGenerator : Rik76ReportGenerator {
        public IFilialInfoDao FilialInfoDao { private get; set; }

        protected override DtoReport DoGenerate(IList<Ou> ouList, StudyYear year) {
            // FilialInfoDao must be assigned before generating; it is queried once per Ou, and an
            // entry is kept only when that lookup returns non-null.
            var filials = ouList.Where(t => FilialInfoDao.GetForOu(t.Id) != null).ToList();
            var result = Calculate(filials, year);
            result.ReportType = ReportType.Rik76Filials;
            return result;
        }
    }
}
