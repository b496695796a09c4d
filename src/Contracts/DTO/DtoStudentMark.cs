using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO
{
    /// <summary>
    /// Отметка ученика с её типом.
    /// </summary>
    [Serializable]
    public class DtoStudentMark : DtoIdentified
    {
        public MarkValue Value { get; set; }
        public DtoMarkType DtoMarkType { get; set; }

        /// <summary>
        /// Краткое название типа оценки.
        /// </summary>
        public string Caption { get; set; }
    }
}
