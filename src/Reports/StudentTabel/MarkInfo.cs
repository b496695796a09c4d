/*
 * Holds one period's mark for a lesson together with the three absence counts recorded with it.
 */
using Contracts.DTO;

namespace DB.Reports.StudentTabel
{
    class MarkInfo
    {
        public MarkInfo(MarkValue mark, int absenceWithReason, int absenceWithoutReason, int absenceSickness)
        {
            Mark = mark;
            AbsenceWithReason = absenceWithReason;
            AbsenceWithoutReason = absenceWithoutReason;
            AbsenceSickness = absenceSickness;
        }

        public MarkValue Mark { get; set; }

        public int AbsenceWithReason { get; set; }

        public int AbsenceWithoutReason { get; set; }

        public int AbsenceSickness { get; set; }

        /// <summary>
        /// Sums the three kinds of absence; the generator reads it for the total-absence row.
        /// </summary>
        public int AbsenceTotal
        {
            get
            {
                return AbsenceWithReason + AbsenceWithoutReason + AbsenceSickness;
            }
        }
    }
}
