using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Строка таблицы 3 отчета СВ-1, которая складывается из других строк.
    /// </summary>
    [Serializable]
    public class Sv1Table3TotalLine : Sv1Table3Line
    {
        public Sv1Table3TotalLine(string lineNumber, string name)
            : base(lineNumber, name)
        {
        }

        /// <summary>
        /// Adds the counters of line to this one.
        /// </summary>
        public void AddLine(Sv1Table3Line line)
        {
            Add(line);
        }
    }
}
