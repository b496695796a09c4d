using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.ClassRukSubv
{
    /// <summary>
    /// Ячейка отчета по выплатам за классное руководство: число учеников в классах и число
    /// классных руководителей с таким числом учеников.
    /// </summary>
    [Serializable]
    public class ClassRukSubvCell
    {
        /// <summary>
        /// A count ("25"), "N и более" in the first row or "Всего" in the total row.
        /// </summary>
        public string NumberOfStudents { get; set; }
        public string NumberOfClassMasters { get; set; }
    }
}
