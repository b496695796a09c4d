// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Текст формы обучения ученика (StudyType) для списков.
    /// </summary>
    public static class StudyTypeExtensions
    {
        /// <summary>
        /// Each case label also matches that value's aliases, since OnHome, _2, Advanced and
        /// FamilyStudy share the numbers of Individual and Family.
        /// </summary>
        public static string GetText(this StudyType studyType)
        {
            switch (studyType)
            {
                case StudyType.Normal:
                    return "Обычное обучение в классе";
                case StudyType.Individual:
                    return "Индивидуальное обучение на дому";
                case StudyType.Extern:
                    return "Экстернат";
                case StudyType.Family:
                    return "Семейное образование";
                // Any other number cast to StudyType falls back to ToString, so (StudyType)7
                // yields "7".
                default:
                    return studyType.ToString();
            }
        }
    }
}
