/*
 * Extension helpers for the Rik76 report. Two query filters narrow school classes by the
 * organization and the study year of their study plan. A string-to-int conversion turns null,
 * empty or non-numeric text into 0.
 */
using System.Linq;
using DB.Objects;

namespace DB.Reports2009.Rik76
{
    internal static class Rik76Ext
    {
        public static IQueryable<SchoolClass> ForOu(this IQueryable<SchoolClass> query, Ou ou)
        {
            return query.Where(sc => sc.StudyPlan.Ou == ou);
        }

        public static IQueryable<SchoolClass> InYear(this IQueryable<SchoolClass> query, StudyYear year)
        {
            return query.Where(sc => sc.StudyPlan.StudyYear == year);
        }

        public static int GetDataAsInt(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return 0;
            try
            {
                return int.Parse(str);
            }
            catch (System.FormatException)
            {
                return 0;
            }
        }
    }
}
