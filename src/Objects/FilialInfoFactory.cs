/*
 * BLToolkit object factory that creates a FilialInfo with an empty Document and two separate empty
 * Ou objects for ParentOu and ChildOu.
 */
using BLToolkit.Reflection;
using DB.Objects;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    public class FilialInfoFactory : IObjectFactory
    {
        public object CreateInstance(TypeAccessor typeAccessor, InitContext context)
        {
            FilialInfo fi = new FilialInfo();
            fi.Document = new OuDocument();
            fi.ParentOu = new Ou();
            fi.ChildOu = new Ou();
            return fi;
        }
    }
}
