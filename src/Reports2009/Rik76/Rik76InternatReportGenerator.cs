/*
 * Narrows the Rik76 report's organization list to those flagged as internat schools, and inherits
 * all other behaviour from the base generator.
 */
using System.Collections.Generic;
using System.Linq;
using DB.Objects;

namespace DB.Reports2009.Rik76
{
    public class Rik76InternatReportGenerator : Rik76ReportGenerator
    {
        protected override IEnumerable<Ou> FilterOus(IEnumerable<Ou> ouList)
        {
            return ouList.Where(o => o.IsInternatSchool);
        }
    }
}
