// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    ///     Текст отметки, как она пишется в журнале и отчётах.
    /// </summary>
    public static class MarkValueExtensions
    {
        /// <summary>
        ///     Баллы - цифрой ("5"), остальное - сокращением: "зач", "незач", "осв", "н" (пропуск),
        ///     "н/а" (не аттестован). Пустая отметка - пустая строка.
        /// </summary>
        public static string ToStringValue(this MarkValue mark)
        {
            // Written as comparisons, not a switch: some members may be aliases of one value.
            if (mark == MarkValue.One) return "1";
            if (mark == MarkValue.Two) return "2";
            if (mark == MarkValue.Three) return "3";
            if (mark == MarkValue.Four) return "4";
            if (mark == MarkValue.Five || mark == MarkValue.Five2) return "5";
            if (mark == MarkValue.Passed) return "зач";
            if (mark == MarkValue.NotPassed) return "незач";
            if (mark == MarkValue.Released) return "осв";
            if (mark == MarkValue.Absence) return "н";
            if (mark == MarkValue.NotPassedBySickness || mark == MarkValue.NotPassedWithReason
                || mark == MarkValue.NotPassedWithoutReason || mark == MarkValue.NotPassedNoReason
                || mark == MarkValue.NotPassedCauseNotUsed)
                return "н/а";
            return string.Empty;
        }
    }
}
