using System.Globalization;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Текст параллели (ClassType) для отчётов и списков. ClassType values are the class numbers
    /// (0 = дошкольная группа, 13 = выпуск), so the text is built from the number.
    /// </summary>
    public static class ClassTypeTextExtensions
    {
        /// <summary>
        /// Номер параллели без слова "класс", e.g. "10"; callers append the class letter or "*".
        /// </summary>
        public static string GetText(this ClassType classType)
        {
            return ((int) classType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Название параллели для строк отчётов, e.g. "10 класс".
        /// </summary>
        public static string GetClassText(this ClassType classType)
        {
            var number = (int) classType;
            if (number <= 0)
                return "Старшая группа детского сада";
            if (number > 12)
                return "Выпускники";
            return classType.GetText() + " класс";
        }
    }
}
