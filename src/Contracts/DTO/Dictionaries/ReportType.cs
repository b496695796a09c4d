// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид отчёта (ReportJob.ReportType, DtoReport.ReportType; ReportService.GetReportGenerator
    /// picks a generator by it). Rick76 is the old Rik76 report, PositionInfoReport the Sv1 report
    /// (OSH1 2009 asks for the Sv1 generator by that name); they are aliases.
    /// StudentsInClassReportGenerator finds its layout with Enum.Parse by name:
    /// "StudentsInClass", or "StudentsInClass_{n}col" for 3 to 5 extra columns.
    /// </summary>
    public enum ReportType
    {
        D3,

        D4,

        EgeClassRegistrationList,

        ReportOtherTest,

        Rik76,
        Rick76 = Rik76,

        Rik76Filials,

        Rik76Internats,

        Rik83,

        Rik83Full,

        Sv1,
        PositionInfoReport = Sv1,

        TeachingLoadBySubject,

        TeachingLoadByTeacher,

        Visual83Misto,

        Visual83Selo,

        Visual83Vechir,

        StudentsInClass,

        StudentsInClass_3col,

        StudentsInClass_4col,

        StudentsInClass_5col
    }
}
