using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik76
{
    /// <summary>
    /// Строка раздела 5 отчета РИК-76: классы и ученики в городской и сельской местности.
    /// </summary>
    [Serializable]
    public class Rik76Info5
    {
        public string NumberOfRow { get; set; }
        public string NameOfRow { get; set; }
        public int QuntityClassesCityOu { get; set; }
        public int QuntityClassesVillageOu { get; set; }
        public int QuntityStudentsCityOu { get; set; }
        public int QuntityStudentsVillageOu { get; set; }
        public int QuantitySecondStudentsCityOu { get; set; }
        public int QuntitySecondStudentsVillageOu { get; set; }
        /// <summary>
        /// Number of girls, without the city and village split.
        /// </summary>
        public int Sex { get; set; }

        /// <summary>
        /// Adds the values of every given row to this one. Labels stay as they are.
        /// </summary>
        public void Sum(IEnumerable<Rik76Info5> rows)
        {
            foreach (var row in rows)
            {
                QuntityClassesCityOu += row.QuntityClassesCityOu;
                QuntityClassesVillageOu += row.QuntityClassesVillageOu;
                QuntityStudentsCityOu += row.QuntityStudentsCityOu;
                QuntityStudentsVillageOu += row.QuntityStudentsVillageOu;
                QuantitySecondStudentsCityOu += row.QuantitySecondStudentsCityOu;
                QuntitySecondStudentsVillageOu += row.QuntitySecondStudentsVillageOu;
                Sex += row.Sex;
            }
        }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Rik76Info5 operator +(Rik76Info5 a, Rik76Info5 b)
        {
            var result = new Rik76Info5
            {
                NumberOfRow = a.NumberOfRow,
                NameOfRow = a.NameOfRow,
                QuntityClassesCityOu = a.QuntityClassesCityOu + b.QuntityClassesCityOu,
                QuntityClassesVillageOu = a.QuntityClassesVillageOu + b.QuntityClassesVillageOu,
                QuntityStudentsCityOu = a.QuntityStudentsCityOu + b.QuntityStudentsCityOu,
                QuntityStudentsVillageOu = a.QuntityStudentsVillageOu + b.QuntityStudentsVillageOu,
                QuantitySecondStudentsCityOu = a.QuantitySecondStudentsCityOu + b.QuantitySecondStudentsCityOu,
                QuntitySecondStudentsVillageOu = a.QuntitySecondStudentsVillageOu + b.QuntitySecondStudentsVillageOu,
                Sex = a.Sex + b.Sex
            };
            return result;
        }
    }
}
