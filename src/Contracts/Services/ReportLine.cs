using System;

// ReSharper disable once CheckNamespace
namespace Contracts.Services
{
    /// <summary>
    /// Строка таблицы отчета (ReportTable.Lines); конкретные строки - ее наследники.
    /// </summary>
    [Serializable]
    public class ReportLine
    {
    }
}
