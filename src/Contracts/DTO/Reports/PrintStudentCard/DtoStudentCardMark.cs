using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.PrintStudentCard
{
    /// <summary>
    /// Строка табеля личной карточки ученика: предмет (или подпись строки) и значения по
    /// учебным годам.
    /// </summary>
    [Serializable]
    public class DtoStudentCardMark
    {
        public string Subject { get; set; }
        /// <summary>
        /// One cell per study-year column. Mark rows hold an array of 12; absence rows are
        /// lists.
        /// </summary>
        public IList<string> Marks { get; set; }
    }
}
