using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using Contracts.Services;

namespace DB.Services.Impl
{
    /// <summary>
    /// Hands out the report generators the composition root registers in Generators.
    /// </summary>
    public class ReportService : IReportService
    {
        public ReportService()
        {
            Generators = new List<object>();
        }

        public IList<object> Generators { get; set; }

        /// <summary>
        /// The registered generator of class T; the callers name the generator class, so the
        /// report type does not have to tell the old and the 2009 generators apart.
        /// </summary>
        public T GetReportGenerator<T>(ReportType reportType)
        {
            return Generators.OfType<T>().OrderBy(g => g.GetType() != typeof (T)).First();
        }
    }
}
