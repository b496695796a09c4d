
// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Profile
{
    /// <summary>
    ///     Каталог оценок по дисциплинам профильных групп
    /// </summary>
    public class DtoProfileDisciplineMarkCatalog : DtoIdentified
    {
        public DtoProfileDisciplineMarkCatalog()
        {
        }

        /// <summary>
        /// Mark holds the number and TextMark its wording. catalogId and studyLevel are both long,
        /// so swapping them still compiles.
        /// </summary>
        public DtoProfileDisciplineMarkCatalog(long catalogId, long studyLevel, int mark, string textMark)
        {
            Id = catalogId;
            StudyLevel = studyLevel;
            Mark = mark;
            TextMark = textMark;
        }

        /// <summary>
        ///     Уровень изучения (64-го)
        /// </summary>
        public long StudyLevel { get; set; }

        /// <summary>
        ///     Оценка
        /// </summary>
        public int Mark { get; set; }

        /// <summary>
        ///     Текстовая оценка (пятерка, четверка и тд)
        /// </summary>
        public string TextMark { get; set; }
    }
}
