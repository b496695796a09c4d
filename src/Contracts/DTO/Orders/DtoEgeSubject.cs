using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Предмет ЕГЭ.
    /// </summary>
    [Serializable]
    public class DtoEgeSubject : DtoIdentified
    {
        public string Text { get; set; }
        public string ShortText { get; set; }
        public long InnerId { get; set; }
        public long? SubjectId { get; set; }
        /// <summary>
        ///     Название предмета
        /// </summary>
        public string Subject { get; set; }
        public int EgeNumber { get; set; }
        public long? YearId { get; set; }
    }
}
