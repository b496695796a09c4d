using System.Text;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class CalculatedReport : StuderObject
    {
        public virtual string DtoReportTypeName { get; set; }

        public virtual byte[] Report { get; set; }

        /// <summary>
        /// The regional server, report type and study year the report was computed for.
        /// </summary>
        public virtual long AppServerId { get; set; }
        public virtual ReportType ReportType { get; set; }
        public virtual long StudyYearId { get; set; }

    }

    public static class CalculatedReportExtensions
    {
        /// <summary>
        /// Stores the XML as UTF-8 bytes; readers must decode with UTF-8 to get the same text back.
        /// </summary>
        public static void SetXml(this CalculatedReport report, string xml)
        {
            report.Report = Encoding.UTF8.GetBytes(xml);
        }
    }
}
