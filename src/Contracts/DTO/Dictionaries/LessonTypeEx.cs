using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Dictionaries
{
    /// <summary>
    /// Вид занятия с названием (справочник DX_LESSON_TYPE).
    /// </summary>
    [Serializable]
    public class LessonTypeEx : DtoEnumDictionaryItem<LessonType>
    {
    }
}
