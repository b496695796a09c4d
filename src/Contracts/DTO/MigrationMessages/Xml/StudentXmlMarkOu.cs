using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.MigrationMessages.Xml
{
    /// <summary>
    ///     Оценки ученика, полученные в одной школе за год.
    /// </summary>
    [Serializable]
    public class StudentXmlMarkOu
    {
        /// <summary>
        ///     Школа; записи одной школы сопоставляются по этому значению.
        /// </summary>
        public string Ou { get; set; }

        public List<StudentXmlMark> Marks { get; set; }
    }
}
