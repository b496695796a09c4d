/*
 * Adds extension methods that each wrap an IQueryable of a domain entity in one more Where filter
 * and return it, so calls chain and nothing runs until the query is enumerated. The filters keep
 * rows whose period covers a date, whose class type, education form, profile, study year or
 * organisation matches, or whose order has a given type. Every order-type filter also drops rows
 * whose order info has a CancelledBy value. Date bounds are inclusive on both ends. Methods taking
 * a sequence of organisations copy it to a list first so the predicate captures a fixed
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DTO.Dictionaries;
using DB.Objects;
using DB.Objects.Orders;

namespace DB.Dao.Linq
{
    // расширение для linq
    public static class NhibernateLinqExt
    {
        /// <summary>
        /// Both ends are inclusive: a date equal to BeginDate or to EndDate matches.
        /// </summary>
        public static IQueryable<SchoolClass> OnDate(this IQueryable<SchoolClass> query, DateTime date)
        {
            return query.Where(sc => sc.Period.BeginDate <= date && sc.Period.EndDate >= date);
        }

        /// <summary>
        /// Compares the enum's integer values, with both bounds inclusive: bounds 2 and 4 keep
        /// types 2, 3 and 4, and a min above max keeps nothing.
        /// </summary>
        public static IQueryable<SchoolClass> ByClassType(this IQueryable<SchoolClass> query, ClassType min, ClassType max)
        {
            return query.Where(sc => (int)sc.ClassType >= (int)min && (int)sc.ClassType <= (int)max);
        }

        /// <summary>
        /// Exact match on the enum's integer value.
        /// </summary>
        public static IQueryable<SchoolClass> ByClassType(this IQueryable<SchoolClass> query, ClassType cType)
        {
            return query.Where(sc => (int)sc.ClassType == (int)cType);
        }

        public static IQueryable<StudentInOu> OnDate(this IQueryable<StudentInOu> query, DateTime date)
        {
            return query.Where(sc => sc.Period.BeginDate <= date && sc.Period.EndDate >= date);
        }

        public static IQueryable<StudentInClass> OnDate(this IQueryable<StudentInClass> query, DateTime date)
        {
            return query.Where(sc => sc.Period.BeginDate <= date && sc.Period.EndDate >= date);
        }

        public static IQueryable<StudentInClass> ByClassType(this IQueryable<StudentInClass> query, ClassType min, ClassType max)
        {
            return query.Where(sc => (int)sc.ClassType >= (int)min && (int)sc.ClassType <= (int)max);
        }

        /// <summary>
        /// Compares the enum directly, without the integer cast. With no arguments the array is
        /// empty, so no row is excluded.
        /// </summary>
        public static IQueryable<StudentInClass> ExcludeClassTypes(this IQueryable<StudentInClass> query, params ClassType[] classTypes)
            {
              return query.Where(sc=>!classTypes.Contains(sc.ClassType));
            }

        public static IQueryable<StudentInClass> ByClassType(this IQueryable<StudentInClass> query, ClassType cType)
        {
            return query.Where(sc => (int)sc.ClassType == (int)cType);
        }

        /// <summary>
        /// Keeps only day-form classes whose CorrectionType is null, reaching both through the
        /// student's SchoolClass.
        /// </summary>
        public static IQueryable<StudentInClass> NotCorrectionDayForm(this IQueryable<StudentInClass> query)
        {
            return query.Where(sc => (int)sc.SchoolClass.EducationFormType == ((int)EducationFormType.DayForm) && sc.SchoolClass.CorrectionType == null);
        }

        public static IQueryable<SchoolClass> NotCorrectionDayForm(this IQueryable<SchoolClass> query)
        {
            return query.Where(sc => (int)sc.EducationFormType == ((int)EducationFormType.DayForm) && sc.CorrectionType == null);
        }

        /// <summary>
        /// An empty params array matches nothing, so at least one form must be passed to get rows.
        /// </summary>
        public static IQueryable<SchoolClass> ByEducationForm(this IQueryable<SchoolClass> query, params EducationFormType[] eft)
        {
            return query.Where(sc => eft.Contains(sc.EducationFormType));
        }

        public static IQueryable<StudentInClass> ByEducationForm(this IQueryable<StudentInClass> query, params EducationFormType[] eft)
            {
                return query.Where(sc => eft.Contains(sc.SchoolClass.EducationFormType));
            }

        public static IQueryable<StudentInClass> ByStudyYear(this IQueryable<StudentInClass> query, StudyYear studyYear)
        {
            // Matches on the study year's Id, so any StudyYear instance carrying the same Id
            // works.
            return query.Where(sic => sic.SchoolClass.StudyPlan.StudyYear.Id == studyYear.Id);
        }

        public static IQueryable<EgeStatistic> ByStudyYear(this IQueryable<EgeStatistic> query, StudyYear studyYear)
        {
            // Compares the StudyYear entity itself rather than its Id.
            return query.Where(sic => sic.StudyYear == studyYear);
        }

        public static IQueryable<StudentInClass> MovedNextClass(this IQueryable<StudentInClass> query)
        {
            // Two chained Where calls keep a row only if the out-order's type is one of the two
            // moving-next types and that order has no CancelledBy.
            return query.Where(sic => new[] { OrderType.StudentMovingNext, OrderType.StudentMovingNext2 }.Contains(sic.OrderOut.OrderInfo.OrderType)).Where(sc => sc.OrderOut.OrderInfo.CancelledBy == null);
        }

        public static IQueryable<StudentInClass> MovedNextClassOrFromFullOu(this IQueryable<StudentInClass> query)
        {
            // Same as MovedNextClass, with the three finishing order types added to the set.
            return query.Where(sic => new[] { OrderType.EduOuFinish, OrderType.EduOuFinish2, OrderType.EduOuFinish3, OrderType.StudentMovingNext, OrderType.StudentMovingNext2 }.Contains(sic.OrderOut.OrderInfo.OrderType)).Where(sc => sc.OrderOut.OrderInfo.CancelledBy == null);
        }

        public static IQueryable<StudentInClass> MovedNextClassOrFromBasicOu(this IQueryable<StudentInClass> query)
        {
            // Combines the incomplete-education order types with the moving-next types; cancelled
            // orders are dropped.
            return query.Where(sic => new[] { OrderType.EduOuIncomplete2, OrderType.EduOuIncomplete2V2, OrderType.EduOuIncomplete3, OrderType.StudentMovingNext, OrderType.StudentMovingNext2 }.Contains(sic.OrderOut.OrderInfo.OrderType)).Where(sc => sc.OrderOut.OrderInfo.CancelledBy == null);
        }

        public static IQueryable<StudentInClass> FinishedFullOu(this IQueryable<StudentInClass> query)
        {
            // Only the three finishing order types, excluding cancelled orders.
            return query.Where(sic => new[] { OrderType.EduOuFinish, OrderType.EduOuFinish2, OrderType.EduOuFinish3 }.Contains(sic.OrderOut.OrderInfo.OrderType)).Where(sc => sc.OrderOut.OrderInfo.CancelledBy == null);
        }

        /// <summary>
        /// General form of the filters above; with no order types passed the set is empty and no
        /// row matches.
        /// </summary>
        public static IQueryable<StudentInClass> HasOrderOut(this IQueryable<StudentInClass> query, params OrderType[] orderTypes)
        {
            return query.Where(sic => orderTypes.Contains(sic.OrderOut.OrderInfo.OrderType)).Where(sc => sc.OrderOut.OrderInfo.CancelledBy == null);
        }

        public static IQueryable<StudentToOrder> ByOrderTypes(this IQueryable<StudentToOrder> query, params OrderType[] orderTypes)
        {
            // Same rule applied to StudentToOrder through its Order instead of an OrderOut.
            return query.Where(sic => orderTypes.Contains(sic.Order.OrderInfo.OrderType)).Where(sc => sc.Order.OrderInfo.CancelledBy == null);
        }

        public static IQueryable<StudentInOu> InOus(this IQueryable<StudentInOu> query, IEnumerable<Ou> ous)
        {
            // ToList enumerates the incoming sequence once, so the query captures a fixed list; an
            // empty list yields no rows.
            var all = ous.ToList();
            return query.Where(sc => all.Contains(sc.Ou));
        }

        public static IQueryable<StudentToOrder> InOus(this IQueryable<StudentToOrder> query, IEnumerable<Ou> ous)
        {
            var all = ous.ToList();
            return query.Where(sc => all.Contains(sc.Order.OrderInfo.Ou));
        }

        /// <summary>
        /// Inclusive on both ends. If OrderDate carries a time of day and endDate is midnight,
        /// orders later that same day fall outside.
        /// </summary>
        public static IQueryable<StudentToOrder> InPeriod(this IQueryable<StudentToOrder> query, DateTime beginDate, DateTime endDate)
        {
            return query.Where(sc =>  sc.Order.OrderInfo.OrderDate >= beginDate && sc.Order.OrderInfo.OrderDate <= endDate);
        }

        public static IQueryable<SchoolClass> InOus(this IQueryable<SchoolClass> query, IEnumerable<Ou> ous)
        {
            var all = ous.ToList();
            // The organisation is reached through the class's StudyPlan, not stored on the class.
            return query.Where(sc => all.Contains(sc.StudyPlan.Ou));
        }

        public static IQueryable<SchoolClass> ByClassProfileType(this IQueryable<SchoolClass> query, ClassProfileType profileType)
        {
            return query.Where(sc => (sc.ClassProfileType) == profileType);
        }

        public static IQueryable<StudentInClass> InOus(this IQueryable<StudentInClass> query, IEnumerable<Ou> ous)
        {
            var all = ous.ToList();
            return query.Where(sc => all.Contains(sc.SchoolClass.StudyPlan.Ou));
        }

        public static IQueryable<StudentInClass> ByClassProfileType(this IQueryable<StudentInClass> query, ClassProfileType profileType)
        {
            return query.Where(sc => (sc.SchoolClass.ClassProfileType) == profileType);
        }

        public static IQueryable<EgeStatistic> InOus(this IQueryable<EgeStatistic> query, IEnumerable<Ou> ous)
        {
            var all = ous.ToList();
            return query.Where(sc => all.Contains(sc.Ou));
        }

        /// <summary>
        /// Same inclusive test as InPeriod; if date1 is after date2 no row can match.
        /// </summary>
        public static IQueryable<StudentToOrder> BetweenDates(this IQueryable<StudentToOrder> query, DateTime date1, DateTime date2)
        {
            return query.Where(sc => date1 <= sc.Order.OrderInfo.OrderDate && date2 >= sc.Order.OrderInfo.OrderDate);
        }

        /// <summary>
        /// Single-organisation counterpart of InOus.
        /// </summary>
        public static IQueryable<StudentInOu> InOu(this IQueryable<StudentInOu> query, Ou ou)
        {
            return query.Where(sio => sio.Ou==ou);
        }

        public static IQueryable<StudentInClass> InOu(this IQueryable<StudentInClass> query, Ou ou)
        {
            return query.Where(sio => sio.SchoolClass.StudyPlan.Ou == ou);
        }

        /// <summary>
        /// Keeps only language types with IsForeign false.
        /// </summary>
        public static IQueryable<LanguageType> RfOnly(this IQueryable<LanguageType> query)
        {
            return query.Where(lt => lt.IsForeign == false);
        }


        public static IQueryable<OuProperty> ByOus(this IQueryable<OuProperty> query, IEnumerable<Ou> ous)
        {
            var all = ous.ToList();
            return query.Where(p => all.Contains(p.Ou));
        }

        public static IQueryable<OuProperty> ByStudyYear(this IQueryable<OuProperty> query, StudyYear year)
        {
            // Compares the StudyYear entity itself, as the EgeStatistic overload does.
            return query.Where(p => p.StudyYear == year);
        }
    }
}
