// Stand-in for BLToolkit's MapValue mapping attribute: pairs a member value with its stored values.
using System;

namespace BLToolkit.Mapping
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = true)]
    public class MapValueAttribute : Attribute
    {
        public MapValueAttribute(object origValue, params object[] values)
        {
            OrigValue = origValue;
            Values = values;
        }

        public object OrigValue { get; private set; }
        public object[] Values { get; private set; }
    }
}
