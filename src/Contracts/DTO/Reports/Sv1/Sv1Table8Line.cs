using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Строка таблицы 8 отчета СВ-1.
    /// </summary>
    [Serializable]
    public class Sv1Table8Line
    {
        /// <summary>
        /// The lines of table 8 are built by a part of Sv1ReportGenerator that is not in src,
        /// so no columns are known here and nothing is added.
        /// </summary>
        public void AddLine(Sv1Table8Line line)
        {
        }
    }
}
