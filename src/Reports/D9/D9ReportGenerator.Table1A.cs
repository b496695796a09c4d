using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports.D9;
using Contracts.DTO.Reports.D9.Table1A;
using Contracts.Services;
using DB.Objects;

namespace DB.Reports.D9
{
    /// <summary>
    /// Table 1a: pupils by class number (pre-school class and classes 1–12), with the disabled,
    /// mentally retarded, orphan, day (prihod) and boarding pupils and the graduates of the last
    /// study year.
    /// </summary>
    public partial class D9ReportGenerator
    {
        /// <summary>
        /// Out-orders that finish a basic or full school, with or without a certificate.
        /// </summary>
        private static readonly OrderType[] graduateOrders = new[]
        {
            OrderType.BasicShoolOutOrder,
            OrderType.BasicSchoolExternOutOrder,
            OrderType.SpravkaBasicSchoolOutOrder,
            OrderType.FullSchoolOutOrder,
            OrderType.FullSchoolExternOutOrder,
            OrderType.SpravkaFullSchoolOutOrder
        };

        /// <summary>
        /// One school's line: the pupils of each class number on the state report date, counted
        /// through the pupils enrolled by the school. Day and boarding pupils are filled only for
        /// internat and orphan schools; the boarding pupils are all pupils less the day pupils.
        /// </summary>
        public D9Table1ALine CalculateTable1ASchoolLine(D9Data result, Ou ou, StudyYear studyYear)
        {
            var line = new D9Table1ALine(string.Empty, string.Empty);
            var date = studyYear.GosReportDate;
            for (var i = 0; i < line.Class.Length; i++)
            {
                var students = GetStudentsForClass((ClassType) i, date, ou);
                line.Class[i] = students.Count;
                line.invalids += students.Count(st => st.Deviation != null && st.Deviation.Invalid != null);
                line.orphans += students.Count(st => st.Orphan != null);
            }

            var classes = SchoolClassDao.Get(ou.Id, result.StudyYear.Id);
            line.mentallyRetarded = classes
                .Where(t => t.CorrectionType.HasValue && t.CorrectionType.Value.IsMentallyRetarded())
                .Sum(t => (int) SchoolClassDao.GetStudentCount(t.Id, date));

            if (SchoolType.IsInternat(ou) || SchoolType.IsForOrphan(ou))
            {
                line.prihodStudying = GetPrihodArray(ou.Id, result.StudyYear.Id).Sum();
                line.studyingInInternat = line.Class.Sum() - line.prihodStudying;
            }

            line.totalGraduated = GetGraduatesCount(ou, studyYear, null);
            return line;
        }

        /// <summary>
        /// Adds the school's correction classes of the requested health groups (the flags are those
        /// of ISchoolClassDao.GetClassesWithBadHealth) to line, and also to total and, for a school
        /// outside a city, to village. Graduates are counted when their last class was of one of
        /// the groups.
        /// </summary>
        private void FillClasses(Ou ou, bool includePhysically, bool includeMentally, bool includePsycho,
            D9Table1ALine total, D9Table1ALine village, D9Table1ALine line, D9Data result, StudyYear studyYear)
        {
            var date = studyYear.GosReportDate;
            var res = new D9Table1ALine(string.Empty, string.Empty);
            var classes = SchoolClassDao.GetClassesWithBadHealth(ou.Id, includePhysically, includeMentally, includePsycho, false, result.StudyYear.Id);
            foreach (var schoolClass in classes)
            {
                // Only the pre-school class and classes 1–12 have a column.
                var index = (int) schoolClass.ClassType;
                if (index >= res.Class.Length)
                {
                    continue;
                }

                var count = (int) SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                res.Class[index] += count;
                res.invalids += GetInvalidsCount(schoolClass, date);
                res.orphans += GetOrphansCount(schoolClass, date);
                if (schoolClass.CorrectionType.HasValue && schoolClass.CorrectionType.Value.IsMentallyRetarded())
                {
                    res.mentallyRetarded += count;
                }
            }

            res.totalGraduated = GetGraduatesCount(ou, studyYear,
                t => t.CheckCorrectionType(includePhysically, includeMentally, includePsycho));

            line.AddLine(res);
            total.AddLine(res);
            if (!ou.Passport.IsCity)
            {
                village.AddLine(res);
            }
        }

        /// <summary>
        /// Counts the pupils in the class on the report date who are orphans.
        /// </summary>
        private int GetOrphansCount(SchoolClass schClass, DateTime reportDate)
        {
            var count = session.CreateQuery(
                @"select count(stc.Id)
                from StudentInClass stc
                where stc.SchoolClass=:cl and :now
                between stc.Period.BeginDate and stc.Period.EndDate
                and stc.Student.Orphan is not null")
                .SetParameter("now", reportDate)
                .SetParameter("cl", schClass)
                .UniqueResult();
            return Convert.ToInt32(count);
        }

        /// <summary>
        /// Pupils who left the school by an uncancelled graduation order during the last study year
        /// (from a year before the start of this study year to its start). With a filter, only
        /// pupils whose last class had a correction type passing it are counted.
        /// </summary>
        private int GetGraduatesCount(Ou ou, StudyYear studyYear, Predicate<CorrectionClassType> filter)
        {
            var to = studyYear.Period.BeginDate.Value;
            var orders = OrderDao.GetAll(to.AddYears(-1), to, ou.Id, graduateOrders, false);
            var count = 0;
            foreach (var order in orders)
            {
                IList<StudentInOu> students = StudentInOuDao.GetByOutOrder(order.Id);
                count += filter == null ? students.Count : students.Count(sto => FromCorrectionClass(sto, filter));
            }
            return count;
        }
    }
}
