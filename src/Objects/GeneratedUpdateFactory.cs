/*
 * BLToolkit object factory that creates a GeneratedUpdate with two distinct empty
 * ApplicationServer objects, one each for GeneratedFor and GeneratedBy.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class GeneratedUpdateFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            GeneratedUpdate update = new GeneratedUpdate();
            update.GeneratedFor = new ApplicationServer();
            update.GeneratedBy = new ApplicationServer();
            return update;
        }
    }
}
