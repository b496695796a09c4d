using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D9.Table1A
{
    /// <summary>
    /// Строка таблицы 1а отчёта Д-9: обучающиеся по классам и воспитанники интернатов. Флаги
    /// *Needed говорят, показывается ли графа в этой строке (по умолчанию все показываются).
    /// </summary>
    [Serializable]
    public class DtoD9Table1ALine : ReportLine
    {
        /// <summary>
        /// Число граф по классам: 1, 1 (РВН), 2, 2 (РВН), 3-11 - в порядке свойств приходящих детей.
        /// </summary>
        public const int ClassColumnCount = 13;

        public DtoD9Table1ALine()
        {
            Class = new int[ClassColumnCount];
            InvalidsNeeded = true;
            MentallyRetardedNeeded = true;
            OrphansNeeded = true;
            PrihodStudyingNeeded = true;
            StudyingInInternatNeeded = true;
            TotalGraduatedNeeded = true;
        }

        public DtoD9Table1ALine(string name, string lineNumber)
            : this()
        {
            Name = name;
            LineNumber = lineNumber;
        }

        public string Name { get; set; }
        public string LineNumber { get; set; }

        /// <summary>
        /// Обучающиеся по классам, ClassColumnCount граф.
        /// </summary>
        public int[] Class { get; set; }

        public int invalids { get; set; }
        public int mentallyRetarded { get; set; }
        public int orphans { get; set; }
        public int prihodStudying { get; set; }
        public int studyingInInternat { get; set; }
        public int totalGraduated { get; set; }

        public bool InvalidsNeeded { get; set; }
        public bool MentallyRetardedNeeded { get; set; }
        public bool OrphansNeeded { get; set; }
        public bool PrihodStudyingNeeded { get; set; }
        public bool StudyingInInternatNeeded { get; set; }
        public bool TotalGraduatedNeeded { get; set; }

        /// <summary>
        /// Adds the counts of line to this line, class by class; the flags, name and number stay.
        /// Returns false (adding nothing) when line is null, otherwise true.
        /// </summary>
        public bool AddLine(DtoD9Table1ALine line)
        {
            if (line == null)
            {
                return false;
            }
            for (var i = 0; i < Class.Length && i < line.Class.Length; i++)
            {
                Class[i] += line.Class[i];
            }
            invalids += line.invalids;
            mentallyRetarded += line.mentallyRetarded;
            orphans += line.orphans;
            prihodStudying += line.prihodStudying;
            studyingInInternat += line.studyingInInternat;
            totalGraduated += line.totalGraduated;
            return true;
        }
    }
}
