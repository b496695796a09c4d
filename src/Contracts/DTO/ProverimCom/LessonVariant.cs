using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.ProverimCom
{
    /// <summary>
    ///     Занятие ученика для сопоставления с выгрузкой: предмет, тип занятия и группа.
    /// </summary>
    [Serializable]
    public class LessonVariant : DtoIdentified
    {
        public string Subject { get; set; }
        public LessonTypeEx LessonType { get; set; }
        public string Group { get; set; }
    }
}
