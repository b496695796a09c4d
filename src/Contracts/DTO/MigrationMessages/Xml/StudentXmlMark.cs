using System;
using Contracts.DTO.Dictionaries;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.MigrationMessages.Xml
{
    /// <summary>
    ///     Одна оценка из XML: предмет, тип оценки, параллель и значение. Оценка определяется
    ///     предметом, типом и параллелью.
    /// </summary>
    [Serializable]
    public class StudentXmlMark
    {
        public string Subject { get; set; }
        public StandardMarkType StandartMarkType { get; set; }
        public ClassType Parallel { get; set; }
        public string Mark { get; set; }
    }
}
