using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports2009.D9.Table1
{
    /// <summary>
    /// Строка таблицы 1 отчёта Д-9: школы, учителя, врачи и медсёстры, классы и интернаты. Флаги
    /// Has* говорят, показывается ли графа в этой строке (по умолчанию все показываются).
    /// </summary>
    [Serializable]
    public class DtoD9Table1Line : ReportLine
    {
        // Staff counters (doctors and nurses: on staff, total) are public fields, not properties,
        // because the generator passes them by ref.
        public long doctorsInStaff;
        public long totalDoctors;
        public long nursesInStaff;
        public long totalNurses;

        public DtoD9Table1Line()
        {
            HasSchoolNumber = true;
            HasNumber11Classes = true;
            HasInternats = true;
            HasGroups = true;
            HasDoctorsInStaff = true;
            HasTotalDoctors = true;
            HasNursesInStaff = true;
            HasTotalNurses = true;
        }

        public DtoD9Table1Line(string name, string lineNumber)
            : this()
        {
            Name = name;
            LineNumber = lineNumber;
        }

        public string Name { get; set; }
        public string LineNumber { get; set; }

        public int schoolNumber { get; set; }
        public long teachers { get; set; }
        public long number11Classes { get; set; }
        public int internats { get; set; }
        public int groups { get; set; }

        public bool HasSchoolNumber { get; set; }
        public bool HasNumber11Classes { get; set; }
        public bool HasInternats { get; set; }
        public bool HasGroups { get; set; }
        public bool HasDoctorsInStaff { get; set; }
        public bool HasTotalDoctors { get; set; }
        public bool HasNursesInStaff { get; set; }
        public bool HasTotalNurses { get; set; }

        /// <summary>
        /// Adds the counts of line to this line; the flags, name and number stay. Returns false
        /// (adding nothing) when line is null, otherwise true.
        /// </summary>
        public bool AddLine(DtoD9Table1Line line)
        {
            if (line == null)
            {
                return false;
            }
            schoolNumber += line.schoolNumber;
            teachers += line.teachers;
            doctorsInStaff += line.doctorsInStaff;
            totalDoctors += line.totalDoctors;
            nursesInStaff += line.nursesInStaff;
            totalNurses += line.totalNurses;
            number11Classes += line.number11Classes;
            internats += line.internats;
            groups += line.groups;
            return true;
        }
    }
}
