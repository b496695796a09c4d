/*
 * BLToolkit object factory that returns an EgeSubject with new, empty Year and Subject objects, so
 * nested values can be written directly.
 */
using BLToolkit.Reflection;

// ReSharper disable once CheckNamespace
namespace DB.Objects
{
    public class EgeSubjectFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            var egeSubject = new EgeSubject();
            egeSubject.Year = new StudyYear();
            egeSubject.Subject = new Subject();

            return egeSubject;
        }
    }
}
