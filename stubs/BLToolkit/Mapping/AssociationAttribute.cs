// Stand-in for BLToolkit's Association mapping attribute: the keys that join two mapped classes.
using System;

namespace BLToolkit.Mapping
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AssociationAttribute : Attribute
    {
        public string ThisKey { get; set; }
        public string OtherKey { get; set; }
    }
}
