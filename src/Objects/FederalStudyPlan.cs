/*
 * A federal study plan entry with full text, short text and a numeric code; plain data with no
 * behaviour.
 */
using Contracts.Attributes;

namespace DB.Objects
{
    [RussianNames("Федеральный план", "")]
    public class FederalStudyPlan : StuderObject
    {
        [RussianNames("Текст", "")]
        public virtual string Text { get; set; }

        [RussianNames("Краткий текст", "")]
        public virtual string ShortText { get; set; }

        [RussianNames("Код", "")]
        public virtual long InnerId { get; set; }
    }
}
