/*
 * Holds one study year's absence counts for a pupil on the personal card, split into sickness,
 * without reason and with reason.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Пропуски ученика за учебный год.
    /// </summary>
    [Serializable]
    public class PrintStudentCardAbsenceHelper
    {
        /// <summary>
        /// The argument order matches the property order; since all are int, swapping the last two
        /// arguments silently swaps the with-reason and without-reason counts.
        /// </summary>
        public PrintStudentCardAbsenceHelper(int yearNumber, int absenceSickness, int absenceWithoutReason,
                                             int absenceWithReason)
        {
            YearNumber = yearNumber;
            AbsenceSickness = absenceSickness;
            AbsenceWithoutReason = absenceWithoutReason;
            AbsenceWithReason = absenceWithReason;
        }

        public int YearNumber { get; set; }
        public int AbsenceSickness { get; set; }
        public int AbsenceWithoutReason { get; set; }
        public int AbsenceWithReason { get; set; }
    }
}
