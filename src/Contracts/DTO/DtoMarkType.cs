using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Тип оценки на занятии.
    /// </summary>
    [Serializable]
    public class DtoMarkType : DtoIdentified
    {
        public long LessonId { get; set; }
        public StandardMarkType StandardMarkType { get; set; }
        public string ShortText { get; set; }

        /// <summary>
        /// Описание (для нестандартных оценок).
        /// </summary>
        public string Description { get; set; }
    }
}
