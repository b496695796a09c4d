using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.MigrationMessages.Xml
{
    /// <summary>
    ///     Оценки ученика за один учебный год, по школам.
    /// </summary>
    [Serializable]
    public class StudentXmlMarkYear
    {
        public int StudyYearNumber { get; set; }
        public List<StudentXmlMarkOu> OUs { get; set; }
    }
}
