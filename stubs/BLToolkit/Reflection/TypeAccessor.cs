// Stand-in for BLToolkit's TypeAccessor: creates instances of the type it is given.
using System;

namespace BLToolkit.Reflection
{
    public class TypeAccessor
    {
        private readonly Type type;

        public TypeAccessor(Type type)
        {
            this.type = type;
        }

        public virtual object CreateInstance()
        {
            return Activator.CreateInstance(type);
        }
    }
}
