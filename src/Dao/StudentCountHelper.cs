/*
 * Holds one group's student count from an HQL constructor projection, narrowing the count's long
 * to int.
 */
namespace DB.Dao
{
    public class StudentCountHelper
    {
        public string GroupName
        {
            get;
            private set;
        }

        public int Count
        {
            get;
            private set;
        }

        public StudentCountHelper(string groupName, long count)
        {
            GroupName = groupName;
            Count = (int)count;
        }
    }
}
