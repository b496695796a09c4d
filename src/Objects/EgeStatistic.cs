/*
 * Summarises one EGE subject's results for a school and study year: participant and pass counts
 * plus an average.
 */
using Contracts.Attributes;

namespace DB.Objects
{
    [RussianNames("Сводная по ЕГЭ")]
    public class EgeStatistic : VersionedStuderObject
    {
        public virtual EgeSubject EgeSubject { get; set; }
        
        /// <summary>
        /// Количество участников
        /// </summary>
        public virtual int Participants { get; set; }

        /// <summary>
        /// Количество сдавших
        /// </summary>
        public virtual int Passed { get; set; }
        /// <summary>
        /// The average is kept as text, so no arithmetic or validation happens on it here.
        /// </summary>
        public virtual string Average { get; set; }

        public virtual Ou Ou { get; set; }

        public virtual StudyYear StudyYear { get; set; }
    }
}
