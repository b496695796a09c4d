using System.Text;

namespace DB.Objects
{
    public class CalculatedReport : StuderObject
    {
        public virtual string DtoReportTypeName { get; set; }

        public virtual byte[] Report { get; set; }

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
