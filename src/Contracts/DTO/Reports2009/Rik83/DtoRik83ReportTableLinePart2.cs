/*
 * Holds one line of part 2 of the RIK-83 report: worker counts by length of service, education and
 * age, under a number and a name. Add adds another line's counts into this one field by field and
 * leaves Number and Name unchanged, so repeated calls build a summary line.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.Rik83
{
    /// <summary>
    /// Строка отчёта РИК-83, часть 2: работники по стажу, образованию и возрасту.
    /// </summary>
    [Serializable]
    public class DtoRik83ReportTableLinePart2
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int Stazh2 { get; set; }
        public int Stazh2_5 { get; set; }
        public int Stazh5_10 { get; set; }
        public int Stazh10_20 { get; set; }
        public int Stazh20 { get; set; }
        public int EduHighProf { get; set; }
        public int EduHighProfPed { get; set; }
        public int EduMiddleProf { get; set; }
        public int EduMiddleProfPed { get; set; }
        public int EduBeginProf { get; set; }
        public int EduMiddleGeneral { get; set; }
        public int Age25 { get; set; }
        public int Age25_35 { get; set; }
        public int Age35_55 { get; set; }
        public int AgePensia { get; set; }
        public int AgePensiaWoman { get; set; }

        /// <summary>
        /// Adds the counts of line to this line (summary lines).
        /// </summary>
        public void Add(DtoRik83ReportTableLinePart2 line)
        {
            // A null line throws on this first read, before any field has changed. Otherwise each
            // count adds the same way: for example, a Stazh2 of 3 plus a line's 2 becomes 5.
            Stazh2 += line.Stazh2;
            Stazh2_5 += line.Stazh2_5;
            Stazh5_10 += line.Stazh5_10;
            Stazh10_20 += line.Stazh10_20;
            Stazh20 += line.Stazh20;
            EduHighProf += line.EduHighProf;
            EduHighProfPed += line.EduHighProfPed;
            EduMiddleProf += line.EduMiddleProf;
            EduMiddleProfPed += line.EduMiddleProfPed;
            EduBeginProf += line.EduBeginProf;
            EduMiddleGeneral += line.EduMiddleGeneral;
            Age25 += line.Age25;
            Age25_35 += line.Age25_35;
            Age35_55 += line.Age35_55;
            AgePensia += line.AgePensia;
            AgePensiaWoman += line.AgePensiaWoman;
        }
    }
}
