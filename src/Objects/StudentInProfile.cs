/*
 * STUDENT_IN_PROFILE row that places one student-in-class record into one profile group. Each link
 * is stored as an id column, paired with an association that loads the entity.
 */
using BLToolkit.DataAccess;
using BLToolkit.Mapping;
using Contracts.Attributes;
using DB.Objects;

namespace DB.Objects
{
	[TableName("STUDENT_IN_PROFILE")]
	[RussianNames("Обучающийся в профильной группе")]
	public partial class StudentInProfile : StuderObject
	{
        [MapField("Student_In_Class_Id")]
        public virtual long StudentInClassId { get; set; }

        /// <summary>
        /// ProfileGroupDao and StudentInProfileDao filter memberships on this record's Period.
        /// </summary>
        [Association(ThisKey = "StudentInClassId", OtherKey = "Id")]
        public virtual StudentInClass StudentInClass { get; set; }
        
        [MapField("Profile_Group_Id")]
        public virtual long ProfileGroupId { get; set; }

        [Association(ThisKey = "ProfileGroupId", OtherKey = "Id")]
        public virtual ProfileGroup ProfileGroup { get; set; }
	}
}
