/*
 * A link entity pairing one Lesson with one StudentGroup; it declares no other members.
 */
using Contracts.Attributes;

namespace DB.Objects
{

    [RussianNames("Занятия в группах", "")]
    public class LessonsInGroup : VersionedStuderObject
    {
        [RussianNames("Занятие")]
        public virtual Lesson Lesson { get; set; }

        [RussianNames("Группа", "")]
        public virtual StudentGroup Group { get; set; }
    }
}
