// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Значение отметки. Числовые значения One..Five равны баллу и идут подряд: отчёты проверяют
    /// диапазон (int)One..(int)Five и суммируют (int)отметка как балл.
    /// </summary>
    public enum MarkValue
    {
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Five2,
        Absence,
        Empty,
        Passed,
        NotPassed,
        Released,
        NotPassedBySickness,
        NotPassedWithReason,
        NotPassedWithoutReason,
        NotPassedCauseNotUsed,

        /// <summary>
        /// Не аттестован без уважительной причины (другое имя NotPassedWithoutReason).
        /// </summary>
        NotPassedNoReason = NotPassedWithoutReason
    }
}
