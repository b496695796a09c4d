using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    ///     Вид периода стандартного типа оценки: четверть, триместр, полугодие или итоговая.
    /// </summary>
    public static class StandardMarkTypeExtensions
    {
        /// <summary>
        ///     Четвертная оценка (1-4 четверть).
        /// </summary>
        public static bool IsQuarter(this StandardMarkType type)
        {
            return type == StandardMarkType.Quarter1 || type == StandardMarkType.Quarter2
                   || type == StandardMarkType.Quarter3 || type == StandardMarkType.Quarter4;
        }

        /// <summary>
        ///     Оценка за триместр (1-3 триместр).
        /// </summary>
        public static bool IsTrimestr(this StandardMarkType type)
        {
            return type == StandardMarkType.Trimestr1 || type == StandardMarkType.Trimestr2
                   || type == StandardMarkType.Trimestr3;
        }

        /// <summary>
        ///     Оценка за полугодие (1-2 полугодие).
        /// </summary>
        public static bool IsSemester(this StandardMarkType type)
        {
            return type == StandardMarkType.Semester1 || type == StandardMarkType.Semester2;
        }

        /// <summary>
        ///     Итоговая оценка: годовая или итоговая. Экзаменационные оценки сюда не входят.
        /// </summary>
        public static bool IsItog(this StandardMarkType type)
        {
            return type == StandardMarkType.Year || type == StandardMarkType.Final;
        }

        /// <summary>
        ///     Вид учебного периода, к которому относится тип оценки; null для годовых, итоговых,
        ///     экзаменационных и нестандартных.
        /// </summary>
        public static StudyPeriodType? GetStudyPeriodType(this StandardMarkType type)
        {
            if (type.IsQuarter())
                return StudyPeriodType.Quarter;
            if (type.IsTrimestr())
                return StudyPeriodType.Trimester;
            if (type.IsSemester())
                return StudyPeriodType.Semester;
            return null;
        }
    }
}
