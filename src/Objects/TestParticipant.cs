/*
 * Persistent result of one student in one subject of a Test. It holds a five-point and a
 * hundred-point mark as independent integers, with no link enforced between them.
 */
using Contracts.Attributes;

namespace DB.Objects
{
    [RussianNames("Участник теста")]
    public class TestParticipant : VersionedStuderObject
    {
        [RussianNames("Ученик")]
        public virtual StudentInClass StudentInClass { get; set; }
        [RussianNames("Предмет")]
        public virtual EgeSubject Subject { get; set; }
        [RussianNames("Тестирование")]
        public virtual Test Test { get; set; }
        [RussianNames("Оценка по 5-бальной шкале")]
        public virtual int Mark5 { get; set; }
        [RussianNames("Оценка по 100-бальной шкале")]
        public virtual int Mark100 { get; set; }
    }
}
