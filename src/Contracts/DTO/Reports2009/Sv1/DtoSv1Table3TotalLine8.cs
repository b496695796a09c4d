using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка 08 таблицы 3 отчёта СВ-1: всего (сумма строк 01-03 и 07).
    /// </summary>
    [Serializable]
    public class DtoSv1Table3TotalLine8 : DtoSv1Table3TotalLine
    {
        public DtoSv1Table3TotalLine8()
        {
        }

        public DtoSv1Table3TotalLine8(string lineNumber, string name)
            : base(lineNumber, name)
        {
        }
    }
}
