using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D4
{
    /// <summary>
    /// Строка отчета Д-4: значения для городских, сельских и всех школ.
    /// </summary>
    [Serializable]
    public class D4Line
    {
        public string LineNumber { get; set; }
        public string Name { get; set; }
        public D4SchoolStat City { get; set; }
        public D4SchoolStat Village { get; set; }
        public D4SchoolStat CityAndVillage { get; set; }

        /// <summary>
        /// Returns a new line: number and name are taken from the left operand and every value
        /// is the sum of both.
        /// </summary>
        public static D4Line operator +(D4Line a, D4Line b)
        {
            return new D4Line
                       {
                           LineNumber = a.LineNumber,
                           Name = a.Name,
                           City = Add(a.City, b.City),
                           Village = Add(a.Village, b.Village),
                           CityAndVillage = Add(a.CityAndVillage, b.CityAndVillage)
                       };
        }

        private static D4SchoolStat Add(D4SchoolStat a, D4SchoolStat b)
        {
            return new D4SchoolStat
                       {
                           BeginnerSchools = a.BeginnerSchools + b.BeginnerSchools,
                           BasicSchools = a.BasicSchools + b.BasicSchools,
                           FullSchools = a.FullSchools + b.FullSchools
                       };
        }
    }
}
