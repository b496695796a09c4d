using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D9.Table1A
{
    /// <summary>
    /// Строка таблицы 1а отчета Д-9: численность обучающихся по классам и по категориям.
    /// </summary>
    [Serializable]
    public class D9Table1ALine : ReportLine
    {
        public D9Table1ALine(string name, string lineNumber)
        {
            Name = name;
            LineNumber = lineNumber;
            Class = new int[13];
            InvalidsNeeded = true;
            MentallyRetardedNeeded = true;
            OrphansNeeded = true;
            PrihodStudyingNeeded = true;
            StudyingInInternatNeeded = true;
            TotalGraduatedNeeded = true;
        }

        public string Name { get; set; }
        public string LineNumber { get; set; }

        /// <summary>
        /// The Needed flags tell which columns the line shows. A hidden column is not added up
        /// by AddLine.
        /// </summary>
        public bool InvalidsNeeded { get; set; }
        public bool MentallyRetardedNeeded { get; set; }
        public bool OrphansNeeded { get; set; }
        public bool PrihodStudyingNeeded { get; set; }
        public bool StudyingInInternatNeeded { get; set; }
        public bool TotalGraduatedNeeded { get; set; }

        /// <summary>
        /// Pupils by class, 13 entries, in the order of the PrihodStudying1..13 properties.
        /// </summary>
        public int[] Class { get; set; }

        public int invalids;
        public int mentallyRetarded;
        public int orphans;
        public int prihodStudying;
        public int studyingInInternat;
        public int totalGraduated;

        /// <summary>
        /// Adds the pupils of line class by class, and its other counters to the columns this
        /// line shows. Returns false only for a null line.
        /// </summary>
        public bool AddLine(D9Table1ALine line)
        {
            if (line == null)
                return false;
            for (var i = 0; i < Class.Length && i < line.Class.Length; i++)
                Class[i] += line.Class[i];
            if (InvalidsNeeded)
                invalids += line.invalids;
            if (MentallyRetardedNeeded)
                mentallyRetarded += line.mentallyRetarded;
            if (OrphansNeeded)
                orphans += line.orphans;
            if (PrihodStudyingNeeded)
                prihodStudying += line.prihodStudying;
            if (StudyingInInternatNeeded)
                studyingInInternat += line.studyingInInternat;
            if (TotalGraduatedNeeded)
                totalGraduated += line.totalGraduated;
            return true;
        }
    }
}
