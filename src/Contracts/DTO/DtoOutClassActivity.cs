/*
 * Records one out-of-class activity of a student. The id goes to the DtoIdentified base
 * constructor, and the other four arguments are assigned to settable properties.
 */
using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Внеклассная деятельность ученика.
    /// </summary>
    [Serializable]
    public class DtoOutClassActivity : DtoIdentified
    {
        /// <summary>
        /// Id comes first and is passed to the base class. The place type comes last, after the
        /// group name.
        /// </summary>
        public DtoOutClassActivity(long id, DateTime? date, OutClassActivityType activityType, string groupName,
                                   OutClassActivityPlaceType activityPlaceType)
            : base(id)
        {
            Date = date;
            ActivityType = activityType;
            GroupName = groupName;
            ActivityPlaceType = activityPlaceType;
        }

        /// <summary>
        /// Nullable, so an activity record may carry no date.
        /// </summary>
        public DateTime? Date { get; set; }
        public OutClassActivityType ActivityType { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// Где занимается.
        /// </summary>
        public OutClassActivityPlaceType ActivityPlaceType { get; set; }
    }
}
