using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1.Table3
{
    /// <summary>
    /// Строка 08 таблицы 3 отчета СВ-1: всего (сумма строк 01-03 и 07).
    /// </summary>
    [Serializable]
    public class Sv1Table3TotalLine8 : Sv1Table3TotalLine
    {
        public Sv1Table3TotalLine8(string lineNumber, string name)
            : base(lineNumber, name)
        {
        }
    }
}
