using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InOutLists
{
    /// <summary>
    /// Строка списка прибывших учеников.
    /// </summary>
    [Serializable]
    public class DtoEnteredStudent
    {
        public string Fio { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Class number, or "-" when unknown.
        /// </summary>
        public string Class { get; set; }
        public DateTime EnterDate { get; set; }
        public string OrderNumber { get; set; }
        public string OuName { get; set; }
        /// <summary>
        /// "-" when the pupil did not come from another school.
        /// </summary>
        public string WhereFromType { get; set; }
        /// <summary>
        /// "-" when the pupil did not come from another school.
        /// </summary>
        public string WhereFrom { get; set; }
    }
}
