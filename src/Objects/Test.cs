/*
 * Persistent testing event with a code and names, the class type of its participants, the
 * organizing application server, the period it is held in and the subjects tested.
 */
using Contracts.Attributes;
using Contracts.DTO.Dictionaries;
using System.Collections.Generic;
using Contracts.DTO.Components;
using Contracts.DTO;

namespace DB.Objects
{
    [RussianNames("Тестирование", "Вид тестирования")]
    public class Test : VersionedStuderObject
    {        
        [RussianNames("код")]
        public virtual string Code { get; set; }

        [RussianNames("полное наименование")]
        public virtual string Text { get; set; }

        [RussianNames("краткое наименование")]
        public virtual string ShortText { get; set; }

        [RussianNames("тип классов участников")]
        public virtual TestParticipantsType ParticipantsType { get; set; }

        [RussianNames("организатор")]
        public virtual ApplicationServer Organizer { get; set; }

        [RussianNames("период проведения")]
        public virtual Period Period { get; set; }
        
        [RussianNames("предметы")]
        public virtual IList<EgeSubject> Subjects { get; set; }
        
        /// <summary>
        /// Starts with Id set to -1 and an empty Subjects list, so subjects can be added to a fresh
        /// instance without a null check.
        /// </summary>
        public Test()
        {
            Id = -1;
            Subjects = new List<EgeSubject>();
        }        
    }
}
