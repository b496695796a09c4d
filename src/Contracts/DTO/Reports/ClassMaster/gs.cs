using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassMaster
{
    /// <summary>
    /// Оценка ученика по предмету и число пропусков по уважительной причине, без уважительной
    /// причины и по болезни.
    /// </summary>
    [Serializable]
    public class gs<TMark, TAbsenceWithReason, TAbsenceWithoutReason, TAbsenceSickness>
    {
        public gs(TMark mark, TAbsenceWithReason absenceWithReason, TAbsenceWithoutReason absenceWithoutReason,
                  TAbsenceSickness absenceSickness)
        {
            Mark = mark;
            AbsenceWithReason = absenceWithReason;
            AbsenceWithoutReason = absenceWithoutReason;
            AbsenceSickness = absenceSickness;
        }

        public TMark Mark { get; set; }
        public TAbsenceWithReason AbsenceWithReason { get; set; }
        public TAbsenceWithoutReason AbsenceWithoutReason { get; set; }
        public TAbsenceSickness AbsenceSickness { get; set; }
    }
}
