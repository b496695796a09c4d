/*
 * BLToolkit object factory that creates an OuStatus whose Ou is a new empty object rather than
 * null.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class OuStatusFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            OuStatus ouStatus = new OuStatus();
            ouStatus.Ou = new Ou();
            return ouStatus;
        }
    }
}
