/*
 * BLToolkit object factory that creates a DetailedMovement with new, empty InStudent and
 * OutStudent objects, so mapped student fields have a target to fill.
 */
using BLToolkit.Reflection;

// ReSharper disable once CheckNamespace
namespace DB.Objects
{
    public class DetailedMovementFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            var detailedMovement = new DetailedMovement();
            detailedMovement.InStudent = new Student();
            detailedMovement.OutStudent = new Student();

            return detailedMovement;
        }
    }
}
