/*
 * PROFILE_GROUP row mapped by BLToolkit and linked to its study plan. UpdateFromDto copies the
 * editable fields from a DtoProfileGroup and leaves Id, StudyPlanId and StudyPlan untouched.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;
using Contracts.DTO.Profile;

namespace DB.Objects
{
	[TableName("PROFILE_GROUP")]
	[RussianNames("Профильная группа")]
	public class ProfileGroup : StuderObject
	{
        [MapField("Study_Plan_Id")]
        public virtual long StudyPlanId { get; set; }

        /// <summary>
        /// Loaded through StudyPlanId; ProfileGroupDao filters groups on StudyPlan.Id and on the
        /// study-year period.
        /// </summary>
        [Association(ThisKey = "StudyPlanId", OtherKey = "Id")]
        public virtual StudyPlan StudyPlan { get; set; }

        /// <summary>
        /// Each MapValue pairs a member with its numeric column value; value 13 has no pair here.
        /// </summary>
        [MapField("CLASS_TYPE"), MapValue(ClassType.NoOne, 0), MapValue(ClassType.Class1, 1), MapValue(ClassType.Class7, 7), MapValue(ClassType.Class8, 8), MapValue(ClassType.Class9, 9), MapValue(ClassType.Class10, 10), MapValue(ClassType.Class11, 11), MapValue(ClassType.Class12, 12), MapValue(ClassType.Class2, 2), MapValue(ClassType.Prescool, 3), MapValue(ClassType.Superarmy, 4), MapValue(ClassType.Adulteries, 5), MapValue(ClassType.Remote, 6)]
		public virtual ClassType ClassType { get; set; }

		[MapField("TEXT")]
		public virtual string Text { get; set; }

        [MapField("PROFILE_TYPE")]
        public virtual string ProfileType { get; set; }

        public virtual void UpdateFromDto(DtoProfileGroup dtoProfileGroup)
        {
            // Value throws InvalidOperationException when the DTO's ClassType is null, before Text
            // or ProfileType are changed.
            ClassType = dtoProfileGroup.ClassType.Value;
            Text = dtoProfileGroup.Text;
            ProfileType = dtoProfileGroup.ProfileType;
        }
    }
}
