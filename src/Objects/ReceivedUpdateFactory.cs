/*
 * BLToolkit object factory that creates a ReceivedUpdate with two distinct empty ApplicationServer
 * objects, one each for ReceivedFrom and ReceivedBy.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class ReceivedUpdateFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            ReceivedUpdate update = new ReceivedUpdate();
            update.ReceivedFrom = new ApplicationServer();
            update.ReceivedBy = new ApplicationServer();
            return update;
        }
    }
}
