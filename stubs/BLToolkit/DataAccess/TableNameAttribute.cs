// Stand-in for BLToolkit's TableName mapping attribute: names the table of a class.
using System;

namespace BLToolkit.DataAccess
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class TableNameAttribute : Attribute
    {
        public TableNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
