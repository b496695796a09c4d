using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Reports.InOutLists
{
    /// <summary>
    /// Строка списка выбывших учеников.
    /// </summary>
    [Serializable]
    public class DtoLeftStudent
    {
        public string Fio { get; set; }
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Class number, or "-" when unknown.
        /// </summary>
        public string Class { get; set; }
        public string Paralell { get; set; }
        public DateTime LeavingDate { get; set; }
        public string OrderNumber { get; set; }
        public string OuName { get; set; }
        public string LeavingAddress { get; set; }
        public string LeavingPlace { get; set; }
        public string LeavingReason { get; set; }
    }
}
