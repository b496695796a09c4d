using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.Rik76
{
    /// <summary>
    /// Строка раздела 11 отчета РИК-76: кружки, всего и платные, в городской и сельской
    /// местности.
    /// </summary>
    [Serializable]
    public class Rik76Info11
    {
        public string NumberOfRow { get; set; }
        public string NameOfRow { get; set; }
        public int QuantOfAllCityclubs { get; set; }
        public int QuantOffAllVillageclubs { get; set; }
        public int QuantOffPayCityclubs { get; set; }
        public int QuantOffPayVillageClubs { get; set; }

        /// <summary>
        /// Returns a new row: labels are taken from the left operand and every counter is the
        /// sum of both.
        /// </summary>
        public static Rik76Info11 operator +(Rik76Info11 a, Rik76Info11 b)
        {
            var result = new Rik76Info11
            {
                NumberOfRow = a.NumberOfRow,
                NameOfRow = a.NameOfRow,
                QuantOfAllCityclubs = a.QuantOfAllCityclubs + b.QuantOfAllCityclubs,
                QuantOffAllVillageclubs = a.QuantOffAllVillageclubs + b.QuantOffAllVillageclubs,
                QuantOffPayCityclubs = a.QuantOffPayCityclubs + b.QuantOffPayCityclubs,
                QuantOffPayVillageClubs = a.QuantOffPayVillageClubs + b.QuantOffPayVillageClubs
            };
            return result;
        }
    }
}
