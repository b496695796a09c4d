using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Итоговая строка таблицы 1 отчёта СВ-1 (сумма строк 14 и 16).
    /// </summary>
    [Serializable]
    public class DtoSv1Table1TotalLine : DtoSv1Table1Line
    {
        public DtoSv1Table1TotalLine()
        {
        }

        public DtoSv1Table1TotalLine(int lineNumber, string caption)
            : base(lineNumber, caption)
        {
        }
    }
}
