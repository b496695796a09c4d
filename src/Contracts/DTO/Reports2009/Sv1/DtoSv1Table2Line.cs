using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 2 отчёта СВ-1: обучающиеся по режиму занятий.
    /// </summary>
    [Serializable]
    public class DtoSv1Table2Line
    {
        public DtoSv1Table2Line()
        {
        }

        public DtoSv1Table2Line(int lineNumber, string caption)
        {
            LineNumber = lineNumber;
            Caption = caption;
        }

        public int LineNumber { get; set; }
        public string Caption { get; set; }
        public int Students { get; set; }
    }
}
