/*
 * A mark type allowed on a lesson, either a standard kind or a custom one with a description,
 * converted to DtoMarkType.
 */
using Contracts.Attributes;
using Contracts.DTO;
using Contracts.DTO.Dictionaries;

namespace DB.Objects
{
    [RussianNames("тип оценки", "")]
    public class MarkType : VersionedStuderObject
    {
        [RussianNames("код оценки", "")]
        public virtual int Code { get; set; }

        [RussianNames("описание (для нестандартных оценок)", "")]
        public virtual string Description { get; set; }

        [RussianNames("Краткое описание")]
        public virtual string ShortText { get; set; }
        
        [RussianNames("стандартный тип оценки", "")]
        public virtual StandardMarkType StandardMark { get; set; }

        [RussianNames("Занятие")]
        public virtual Lesson Lesson { get; set; }

        public virtual DtoMarkType ToDtoMarkType()
        {
            // Code is not copied into the DTO. LessonId is read from Lesson.Id without a null
            // check, so Lesson must be set before conversion.
            return new DtoMarkType
                       {
                           Description = Description,
                           Id = Id,
                           ShortText = ShortText,
                           LessonId = Lesson.Id,
                           StandardMarkType = StandardMark,
                       };
        }
    }
}
