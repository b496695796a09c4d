/*
 * Plain row shape that pairs a Region name with incoming and outgoing counts.
 */
using System.Linq.Expressions;
using Contracts;

namespace DB.Objects
{
    public class SummaryMovement
    {
        public virtual string Region { get; set; }
        public virtual long InCount { get; set; }
        public virtual long OutCount { get; set; }
    }
}
