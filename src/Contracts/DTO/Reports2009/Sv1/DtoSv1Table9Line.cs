using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Sv1
{
    /// <summary>
    /// Строка таблицы 9 отчёта СВ-1 (помещения вечерних школ): учреждения, классные комнаты и площадь.
    /// </summary>
    [Serializable]
    public class DtoSv1Table9Line
    {
        public DtoSv1Table9Line()
        {
        }

        public DtoSv1Table9Line(string lineNumber, string name)
        {
            LineNumber = lineNumber;
            Name = name;
        }

        public string LineNumber { get; set; }
        public string Name { get; set; }
        public int OuCount { get; set; }
        public double TotalClassrooms { get; set; }
        public double TotalSquare { get; set; }
    }
}
