/*
 * BLToolkit object factory that returns a MigrationMessage with separate, new ApplicationServer
 * objects as Receiver and Sender, so both sides can be filled independently.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class MigrationMessageFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            MigrationMessage migrationMessage = new MigrationMessage();
            migrationMessage.Receiver = new ApplicationServer();
            migrationMessage.Sender = new ApplicationServer();
            return migrationMessage;
        }
    }
}
