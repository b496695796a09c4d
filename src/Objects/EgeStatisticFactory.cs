/*
 * BLToolkit object factory that builds an EgeStatistic with empty StudyYear, Ou and EgeSubject
 * objects already attached. It ignores the type accessor and the init context.
 */
using BLToolkit.Reflection;

// ReSharper disable once CheckNamespace
namespace DB.Objects
{
    public class EgeStatisticFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            var egeStatistic = new EgeStatistic();
            egeStatistic.StudyYear = new StudyYear();
            egeStatistic.Ou = new Ou();
            egeStatistic.EgeSubject = new EgeSubject();

            return egeStatistic;
        }
    }
}
