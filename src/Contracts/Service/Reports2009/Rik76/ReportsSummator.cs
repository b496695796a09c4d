using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace Contracts.Service.Reports2009.Rik76
{
    /// <summary>
    /// Складывает одну часть (строку или список строк) нескольких отчетов в новую: числовые
    /// свойства суммируются, прочие (тексты, номера строк) берутся из первого отчета.
    /// </summary>
    public static class ReportsSummator
    {
        /// <summary>
        /// Sums the part chosen by selector over all reports. Reports whose part is null are
        /// skipped; null when every part is null.
        /// </summary>
        public static T Sum<TReport, T>(IEnumerable<TReport> reports, Func<TReport, T> selector)
            where T : class, new()
        {
            return SumItems(reports.Select(selector));
        }

        /// <summary>
        /// Sums the lists chosen by selector row by row: row i of the result is the sum of row i
        /// of every list that has it. The result has as many rows as the first non-null list
        /// (rows past its end are dropped, as in DB.ReportSum.Summator); null when every list is
        /// null.
        /// </summary>
        public static List<T> SumList<TReport, T>(IEnumerable<TReport> reports, Func<TReport, IEnumerable<T>> selector)
            where T : class, new()
        {
            var lists = reports.Select(selector).Where(list => list != null).Select(list => list.ToList()).ToList();
            if (lists.Count == 0)
                return null;
            return Enumerable.Range(0, lists[0].Count)
                .Select(i => SumItems(lists.Where(list => list.Count > i).Select(list => list[i])))
                .ToList();
        }

        private static T SumItems<T>(IEnumerable<T> source) where T : class, new()
        {
            var items = source.Where(item => item != null).ToList();
            if (items.Count == 0)
                return null;
            var result = new T();
            foreach (var property in typeof (T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                var prop = property;
                object value;
                if (IsInteger(prop.PropertyType))
                    value = Convert.ChangeType(items.Sum(item => Convert.ToInt64(prop.GetValue(item, null))), prop.PropertyType);
                else if (IsDecimal(prop.PropertyType))
                    value = Convert.ChangeType(items.Sum(item => Convert.ToDecimal(prop.GetValue(item, null))), prop.PropertyType);
                else
                    value = prop.GetValue(items[0], null);
                prop.SetValue(result, value, null);
            }
            return result;
        }

        private static bool IsInteger(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return !type.IsEnum;
                default:
                    return false;
            }
        }

        private static bool IsDecimal(Type type)
        {
            var code = Type.GetTypeCode(type);
            return code == TypeCode.Single || code == TypeCode.Double || code == TypeCode.Decimal;
        }
    }
}
