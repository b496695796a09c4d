using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Reports2009.D9;
using Contracts.DTO.Reports2009.D9.Table1A;
using Contracts.Services;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Reports2009.D9
{
    /// <summary>
    /// Table 1a: pupils by class (columns 1, 1 (RVN), 2, 2 (RVN), 3–11, in the order of the day
    /// pupil properties), with the disabled, mentally retarded, orphan, day (prihod) and boarding
    /// pupils and the graduates of the last study year.
    /// </summary>
    public partial class D9Report2009Generator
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
        /// Column of Class for a class type, or -1 when the class type has no column (the pre-school
        /// class and class 12). Classes 1 and 2 of an RVN school go to their RVN columns.
        /// </summary>
        private static int GetTable1AClassColumn(ClassType classType, Ou ou)
        {
            bool isRvn = ou.Passport != null && ou.Passport.OuClass == OuClass.RVN;
            switch (classType)
            {
                case ClassType.FirstClass:
                    return isRvn ? 1 : 0;
                case ClassType.SecondClass:
                    return isRvn ? 3 : 2;
            }
            if (classType >= ClassType.ThirdClass && classType <= ClassType.EleventhClass)
            {
                return (int)classType + 1;
            }
            return -1;
        }

        /// <summary>
        /// One school's line: the pupils of each class on the date, counted through the pupils
        /// enrolled by the school. Day and boarding pupils are filled only for internat and orphan
        /// schools; the boarding pupils are all pupils less the day pupils.
        /// </summary>
        public DtoD9Table1ALine CalculateTable1ASchoolLine(DtoD9Data result, Ou ou, DateTime date)
        {
            var line = new DtoD9Table1ALine();
            for (var classType = ClassType.FirstClass; classType <= ClassType.EleventhClass; classType++)
            {
                int column = GetTable1AClassColumn(classType, ou);
                IList<Student> students = GetStudentsForClass(classType, date, ou);
                line.Class[column] += students.Count;
                line.invalids += students.Count(st => st.Deviation != null && st.Deviation.Invalid != null);
                line.orphans += students.Count(st => st.Orphan != null);
            }

            IList<SchoolClass> classes = SchoolClassDao.Get(ou.Id, result.StudyYear.Id);
            line.mentallyRetarded = classes
                .Where(t => t.CorrectionType.HasValue && t.CorrectionType.Value.IsMentallyRetarded())
                .Sum(t => (int)SchoolClassDao.GetStudentCount(t.Id, date));

            if (SchoolType.IsInternat(ou) || SchoolType.IsForOrphan(ou))
            {
                line.prihodStudying = GetPrihodArray(ou.Id, result.StudyYear.Id).Sum();
                line.studyingInInternat = line.Class.Sum() - line.prihodStudying;
            }

            line.totalGraduated = GetGraduatesCount(ou, result, null);
            return line;
        }

        /// <summary>
        /// Adds the school's correction classes of the requested health groups (the flags are those
        /// of ISchoolClassDao.GetClassesWithBadHealth) to line, and also to total and, for a school
        /// outside a city, to village. Graduates are counted when their last class was of one of
        /// the groups.
        /// </summary>
        private void FillClasses(Ou ou, bool includePhysically, bool includeMentally, bool includePsycho,
            DtoD9Table1ALine total, DtoD9Table1ALine village, DtoD9Table1ALine line, DtoD9Data result, DateTime date)
        {
            var res = new DtoD9Table1ALine();
            IList<SchoolClass> classes = SchoolClassDao.GetClassesWithBadHealth(
                ou.Id, includePhysically, includeMentally, includePsycho, false, result.StudyYear.Id);
            foreach (SchoolClass schoolClass in classes)
            {
                int column = GetTable1AClassColumn(schoolClass.ClassType, ou);
                if (column < 0)
                {
                    continue;
                }

                var count = (int)SchoolClassDao.GetStudentCount(schoolClass.Id, date);
                res.Class[column] += count;
                res.invalids += GetInvalidsCount(schoolClass, date);
                res.orphans += GetOrphansCount(schoolClass, date);
                if (schoolClass.CorrectionType.HasValue && schoolClass.CorrectionType.Value.IsMentallyRetarded())
                {
                    res.mentallyRetarded += count;
                }
            }

            res.totalGraduated = GetGraduatesCount(ou, result,
                t => t.CheckCorrectionType(includePhysically, includeMentally, includePsycho));

            line.AddLine(res);
            total.AddLine(res);
            if (!ou.Passport.IsCity)
            {
                village.AddLine(res);
            }
        }

        /// <summary>
        /// Counts the pupils in the class on the date who are orphans.
        /// </summary>
        private int GetOrphansCount(SchoolClass schClass, DateTime reportDate)
        {
            object count = session.CreateQuery(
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
        /// (from a year before the start of the report's study year to its start). With a filter,
        /// only pupils whose last class had a correction type passing it are counted.
        /// </summary>
        private int GetGraduatesCount(Ou ou, DtoD9Data result, Predicate<CorrectionClassType> filter)
        {
            DateTime to = result.StudyYear.BeginDate;
            IList<OrderInfo> orders = OrderDao.GetAll(to.AddYears(-1), to, ou.Id, graduateOrders, false);
            int count = 0;
            foreach (OrderInfo order in orders)
            {
                IList<StudentInOu> students = StudentInOuDao.GetByOutOrder(order.Id);
                count += filter == null ? students.Count : students.Count(sto => FromCorrectionClass(sto, filter));
            }
            return count;
        }
    }
}
