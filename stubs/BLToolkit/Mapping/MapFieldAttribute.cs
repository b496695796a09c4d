// Stand-in for BLToolkit's MapField mapping attribute: names the column of a member.
using System;

namespace BLToolkit.Mapping
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class MapFieldAttribute : Attribute
    {
        public MapFieldAttribute(string mapName)
        {
            MapName = mapName;
        }

        public MapFieldAttribute(string mapName, string origName)
        {
            MapName = mapName;
            OrigName = origName;
        }

        public string MapName { get; private set; }
        public string OrigName { get; private set; }
    }
}
