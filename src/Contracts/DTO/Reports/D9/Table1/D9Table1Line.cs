using System;
using Contracts.Services;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.D9.Table1
{
    /// <summary>
    /// Строка таблицы 1 отчета Д-9: число учреждений, педагогов, медицинских работников,
    /// классов, интернатов и групп.
    /// </summary>
    [Serializable]
    public class D9Table1Line : ReportLine
    {
        public D9Table1Line()
        {
            HasSchoolNumber = true;
            HasDoctorsInStaff = true;
            HasTotalDoctors = true;
            HasNursesInStaff = true;
            HasTotalNurses = true;
            HasNumber11Classes = true;
            HasInternats = true;
            HasGroups = true;
        }

        public D9Table1Line(string name, string lineNumber)
            : this()
        {
            Name = name;
            LineNumber = lineNumber;
        }

        public string Name { get; set; }
        public string LineNumber { get; set; }

        /// <summary>
        /// The Has flags tell which columns the line shows. A hidden column is not added up by
        /// AddLine.
        /// </summary>
        public bool HasSchoolNumber { get; set; }
        public bool HasDoctorsInStaff { get; set; }
        public bool HasTotalDoctors { get; set; }
        public bool HasNursesInStaff { get; set; }
        public bool HasTotalNurses { get; set; }
        public bool HasNumber11Classes { get; set; }
        public bool HasInternats { get; set; }
        public bool HasGroups { get; set; }

        /// <summary>
        /// Counters are fields, because the generator passes some of them by ref.
        /// </summary>
        public int schoolNumber;
        public long teachers;
        public long doctorsInStaff;
        public long totalDoctors;
        public long nursesInStaff;
        public long totalNurses;
        public long number11Classes;
        public int internats;
        public int groups;

        /// <summary>
        /// Adds the counters of line to the columns this line shows. Teachers are always added.
        /// Returns false only for a null line.
        /// </summary>
        public bool AddLine(D9Table1Line line)
        {
            if (line == null)
                return false;
            if (HasSchoolNumber)
                schoolNumber += line.schoolNumber;
            teachers += line.teachers;
            if (HasDoctorsInStaff)
                doctorsInStaff += line.doctorsInStaff;
            if (HasTotalDoctors)
                totalDoctors += line.totalDoctors;
            if (HasNursesInStaff)
                nursesInStaff += line.nursesInStaff;
            if (HasTotalNurses)
                totalNurses += line.totalNurses;
            if (HasNumber11Classes)
                number11Classes += line.number11Classes;
            if (HasInternats)
                internats += line.internats;
            if (HasGroups)
                groups += line.groups;
            return true;
        }
    }
}
