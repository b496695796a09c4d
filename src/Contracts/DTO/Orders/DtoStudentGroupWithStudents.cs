using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Orders
{
    /// <summary>
    ///     Группа учеников вместе с учениками.
    /// </summary>
    [Serializable]
    public class DtoStudentGroupWithStudents : DtoIdentified
    {
        public string Text { get; set; }
        public bool IsDefault { get; set; }
        public long? SchoolClassId { get; set; }
        /// <summary>
        ///     Ученики группы: Id ученика и ФИО
        /// </summary>
        public List<DtoStudentInLesson> StudentInClasses { get; set; }
    }
}
