using Contracts.DTO.Reports.Xsd;

namespace DB.Reports.Sv1
{
    public partial class Sv1ReportGenerator
    {
        /// <summary>
        /// Table 8 has no columns defined (Sv1Table8Line carries no data), so there is nothing to
        /// count: the table stays the empty list DoGenerate creates.
        /// </summary>
        private void FillTable8(SV1Data result)
        {
        }
    }
}
