/*
 * LINQ extension filters for orders, tests and student-in-class records that compose into a single
 * query. ById and ByIdOrDefault run the query and return one entity.
 */
using System;
using System.Linq;
using DB.Objects;
using DB.Objects.Orders;
using Contracts.DTO.Dictionaries;

namespace DB.Dao.Toolkit
{
    public static class QueryHelpers
    {
        public static IQueryable<OrderInfo> InPeriod(this IQueryable<OrderInfo> src, DateTime from, DateTime to)
        {
            // Both bounds are inclusive, so a "to" value at midnight drops orders later that day
            // when OrderDate holds a time.
            return src.Where(oi => oi.OrderDate >= from && oi.OrderDate <= to);
        }

        public static IQueryable<OrderInfo> WithTypes(this IQueryable<OrderInfo> src, params OrderType[] types)
        {
            // When no types are passed, the array is empty and no order matches.
            return src.Where(oi => types.Contains(oi.OrderType));
        }

        public static T ById<T>(this IQueryable<T> src, long id) where T : StuderObject
        {
            // Single throws when no row or more than one row has the id; ByIdOrDefault returns
            // null when there is none, but still throws on duplicates.
            return src.Single(o => o.Id == id);
        }

        public static T ByIdOrDefault<T>(this IQueryable<T> src, long id) where T : StuderObject
        {
            return src.SingleOrDefault(o => o.Id == id);
        }
        
        public static IQueryable<Test> Ege(this IQueryable<Test> src)
        {
            return src.Where(t => t.Code == "EGE" && t.Organizer.Discriminator == "CentralAppServer");
        }

        /// <summary>
        /// EndDate must fall from midnight of January 1 of year up to, not including, January 1 of
        /// the next year.
        /// </summary>
        public static IQueryable<Test> OnYear(this IQueryable<Test> src, int year)
        {
            // A year outside 1 to 9999 makes the DateTime constructor throw, and a year of 9999
            // makes AddYears throw.
            var start = new DateTime(year, 1, 1);
            var end = start.AddYears(1);
            return src.Where(t => t.Period.EndDate >= start && t.Period.EndDate < end);
        }

        public static IQueryable<StudentInClass> OnDate(this IQueryable<StudentInClass> src, DateTime dt)
        {
            // Begin is inclusive and end is exclusive: a record whose EndDate equals dt is left
            // out, whereas the DAOs' HQL between keeps it.
            return src.Where(s => s.Period.BeginDate <= dt && s.Period.EndDate > dt);
        }
    }
}
