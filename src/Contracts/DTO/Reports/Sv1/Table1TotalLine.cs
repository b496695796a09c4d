using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Sv1
{
    /// <summary>
    /// Итоговая строка таблицы 1 отчета СВ-1 (сумма строк 14 и 16).
    /// </summary>
    [Serializable]
    public class Table1TotalLine : Sv1Table1Line
    {
        public Table1TotalLine(int number, string name)
            : base(number, name)
        {
        }
    }
}
