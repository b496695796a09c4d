using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik76
{
    /// <summary>
    /// Строка раздела 6 отчета РИК-76: ученики по году рождения.
    /// </summary>
    [Serializable]
    public class Rik76Info6
    {
        public string NumberOfRow { get; set; }
        public string BirthYear { get; set; }
        public string QuantYears { get; set; }
        public int QuantCityStudents { get; set; }
        public int QuantVillageStudents { get; set; }
        public int QuantCityGirls { get; set; }
        public int QuantVillageGirls { get; set; }
        public int Quant10_12Classes { get; set; }

        /// <summary>
        /// Adds the values of every given row to this one. Labels stay as they are.
        /// </summary>
        public void Sum(IEnumerable<Rik76Info6> rows)
        {
            foreach (var row in rows)
            {
                QuantCityStudents += row.QuantCityStudents;
                QuantVillageStudents += row.QuantVillageStudents;
                QuantCityGirls += row.QuantCityGirls;
                QuantVillageGirls += row.QuantVillageGirls;
                Quant10_12Classes += row.Quant10_12Classes;
            }
        }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Rik76Info6 operator +(Rik76Info6 a, Rik76Info6 b)
        {
            var result = new Rik76Info6
            {
                NumberOfRow = a.NumberOfRow,
                BirthYear = a.BirthYear,
                QuantYears = a.QuantYears,
                QuantCityStudents = a.QuantCityStudents + b.QuantCityStudents,
                QuantVillageStudents = a.QuantVillageStudents + b.QuantVillageStudents,
                QuantCityGirls = a.QuantCityGirls + b.QuantCityGirls,
                QuantVillageGirls = a.QuantVillageGirls + b.QuantVillageGirls,
                Quant10_12Classes = a.Quant10_12Classes + b.Quant10_12Classes
            };
            return result;
        }
    }
}
