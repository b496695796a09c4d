/*
 * Builds teaching load reports for the study plan held in ContextService, one table row per
 * student in each tariffed lesson of a class group. The abstract base runs the shared HQL query
 * and turns each row into a TeachingLoadInfo; the two subclasses only pick the report type, which
 * decides the sort order. The year-based DoGenerate entry throws, so callers use the date-based
 * Generate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports;
using Contracts.DTO.Reports.TeachingLoads;
using Contracts.Utils;
using DB.Dao.Interfaces;
using DB.Objects;

namespace DB.Reports.TeachingLoads
{
    public abstract class TeachingLoadReportGenerator : ReportGenerator, IDateReportGenerator
    {
        public abstract DtoReport Generate(IList<Ou> ouList, DateTime date);
        protected override DtoReport DoGenerate(IList<Ou> notVerifiedOuList, StudyYear year)
        {
            throw new NotImplementedException("Отчет генерируется другим методом");
        }

        /// <summary>
        /// Only the two teaching load types are accepted. Each ORDER BY prefix ends with a comma
        /// because the query appends "lig.Lesson, lig.Group.SchoolClass" after it. By teacher, rows
        /// sort by family name, given name and subject; by subject, they sort by class type,
        /// subject and teacher.
        /// </summary>
        protected DtoReport Generate(ReportType reportType, IList<Ou> ouList, DateTime date)
        {
            KAssert.IsTrue(
                reportType == ReportType.TeachingLoadBySubject || reportType == ReportType.TeachingLoadByTeacher,
                "неверное исползование TeachingLoadReportGenerator.DoGenerate");

            var orderByPart = reportType == ReportType.TeachingLoadByTeacher
                                  ? "lig.Lesson.Teacher.Person.Fio.Family, lig.Lesson.Teacher.Person.Fio.Name, lig.Lesson.Subject,"
                                  : "lig.Group.SchoolClass.ClassType, lig.Lesson.Subject, lig.Lesson.Teacher,";


            // Joining LessonsInGroup to StudentInClassGroup on the group yields one row per
            // student per lesson, and only lessons with Tariff true are kept. SchoolClass joins
            // the numeric class type and the letter, so 5 and "А" give "5А". Hours add federal,
            // regional and Ou hours, so 2 + 1 + 0.5 gives 3.5. Each cast assumes the mapped
            // property type, and a mismatch throws InvalidCastException.
            var reportData = new TeachingLoadReportData()
                {
                    ReportType = reportType,
                    Table =
                        session.CreateQuery(
                            @"select 
lig.Group.SchoolClass.ClassType, 
lig.Group.SchoolClass.Letter, 
lig.Lesson.Subject.Text, 
lig.Lesson.Teacher.Person.Fio, 
sig.StudentInClass.Student.Id, 
lig.Lesson.SubjectHours.HoursFederal,
lig.Lesson.SubjectHours.HoursRegional,
lig.Lesson.SubjectHours.HoursOu,
lig.Lesson.Id

from 
LessonsInGroup lig, 
StudentInClassGroup sig

where 
lig.Group.SchoolClass.StudyPlan = :spId
and sig.Group = lig.Group
and lig.Lesson.Tariff = :true

order by " + orderByPart +
                            @"lig.Lesson,
lig.Group.SchoolClass").SetParameter("spId", ContextService.StudyPlanId).SetParameter(
                                "true", true).List<object[]>().Select(
                                    t =>
                                    new TeachingLoadInfo()
                                        {
                                            ClassType = ((ClassType) t[0]).GetClassText(),
                                            SchoolClass = string.Format("{0}{1}", (byte) t[0], t[1]),
                                            Subject = (string) t[2],
                                            TeacherFio = ((Fio) t[3]).LongFio,
                                            Student = (long) t[4],
                                            Hours = (double) t[5] + (double) t[6] + (double) t[7],
                                            Lesson = (long) t[8]
                                        }).ToList()


                };
            return reportData;
        }
    }

    /// <summary>
    /// Selects the by-subject sort order and leaves all other work to the base class.
    /// </summary>
    public class TeachingLoadBySubjectReportGenerator : TeachingLoadReportGenerator
    {
        public override DtoReport Generate(IList<Ou> ouList, DateTime date)
        {
            return Generate(ReportType.TeachingLoadBySubject, ouList, date);
        }
    }


    /// <summary>
    /// Selects the by-teacher sort order and leaves all other work to the base class.
    /// </summary>
    public class TeachingLoadByTeacherReportGenerator : TeachingLoadReportGenerator
    {
        public override DtoReport Generate(IList<Ou> ouList, DateTime date)
        {
            return Generate(ReportType.TeachingLoadByTeacher, ouList, date);
        }
    }
}
