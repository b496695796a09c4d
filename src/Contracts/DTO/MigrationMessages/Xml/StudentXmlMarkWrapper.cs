using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.MigrationMessages.Xml
{
    /// <summary>
    ///     Оценки ученика по учебным годам, хранимые в XML (узел StudentMarks).
    /// </summary>
    [Serializable]
    public class StudentXmlMarkWrapper
    {
        public List<StudentXmlMarkYear> Years { get; set; }
    }
}
