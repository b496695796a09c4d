/*
 * BLToolkit object factory that returns a CabinetSecurity with new empty Ou and
 * CabinetSecuritySubject objects already attached, so their fields can be set without null checks.
 */
using BLToolkit.Reflection;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class CabinetSecurityFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            var cabinetSecurity = new CabinetSecurity();
            cabinetSecurity.Ou = new Ou();
            cabinetSecurity.CabinetSecuritySubject = new CabinetSecuritySubject();

            return cabinetSecurity;
        }
    }
}
