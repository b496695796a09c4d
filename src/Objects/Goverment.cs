/*
 * Plain entity with Id and Text. BLToolkit maps GovernmentUid to the column Government_Uid.
 */
using BLToolkit.Mapping;
using Contracts.Attributes;

namespace DB.Objects
{
    [RussianNames("МУО для ЕГЭ")]
    public class Goverment
    {
        public long Id { get; set; }

        [MapField("Government_Uid")]
        public string GovernmentUid { get; set; }
        
        public string Text { get; set; }
    }
}
