/*
 * Holds a student's departure (date, region, school) alongside an arrival record; unlike the
 * stored entities here it has a string Id and no base class.
 */
using System;

namespace DB.Objects
{
    public class DetailedMovement
    {
        public virtual string Id { get; set; }
        public virtual Student OutStudent { get; set; }
        public virtual DateTime OutDate { get; set; }
        public virtual string OutRegion { get; set; }
        public virtual string OutOu { get; set; }
        public virtual Student InStudent { get; set; }
        public virtual DateTime InDate { get; set; }
        public virtual string InRegion { get; set; }
        public virtual string InOu { get; set; }
    }
}
